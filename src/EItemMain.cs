/// <summary>物品主类型。</summary>
public enum EItemMain
{
	/// <summary>
	/// ALL is zero, so it is the default value of this enum.
	/// </summary>
	ALL,
	EQUIP,
	CAR,
}
