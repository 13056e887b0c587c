/// <summary></summary>
public enum EItemEquip
{
	/// <summary>
	/// Zero is unequipped and one is equipped, so the default is unequipped.
	/// </summary>
	UNEQUIP = 0,
	EQUIP = 1,
}
