using System.Collections;

/// <summary>
/// Sorts Equip rows by AP+DP, highest first (y minus x, like EquipAPAndDPComparer).
/// </summary>
public class EquipAPDPComparer : IComparer
{
	int IComparer.Compare(object x, object y)
	{
		Equip e1 = x as Equip;
		Equip e2 = y as Equip;
		return (int)(e2.EquipConfig.dwAP + e2.EquipConfig.dwDP) - (int)(e1.EquipConfig.dwAP + e1.EquipConfig.dwDP);
	}
}
