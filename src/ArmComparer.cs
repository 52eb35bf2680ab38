/*
 * Orders EquipInfo entries by their equipment template's dwAP, largest first, with each template
 * looked up through ConfigInstance by dwTemplateId.
 */
using UnityEngine;
using System.Collections;

public class ArmComparer : IComparer
{
	int IComparer.Compare( System.Object x, System.Object y )
	{
		EquipInfo info1 = x as EquipInfo;
		EquipInfo info2 = y as EquipInfo;
			
		QuadeNo.SEquipTemplate template1  = ConfigInstance.Instance().GetEquipTemplate(info1.dwTemplateId);
		QuadeNo.SEquipTemplate template2 = ConfigInstance.Instance().GetEquipTemplate(info2.dwTemplateId);
		
		return (int)(template2.dwAP - template1.dwAP);
	}	
}
