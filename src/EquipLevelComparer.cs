using System.Collections;

/// <summary>
/// Sorts Equip rows by unlock level, lowest first; equal levels keep the lower template id first.
/// </summary>
public class EquipLevelComparer : IComparer
{
	int IComparer.Compare(object x, object y)
	{
		Equip e1 = x as Equip;
		Equip e2 = y as Equip;
		int diff = e1.EquipConfig.wUnlockLevel - e2.EquipConfig.wUnlockLevel;
		return diff != 0 ? diff : e1.EquipId.CompareTo(e2.EquipId);
	}
}
