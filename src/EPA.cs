/// <summary>角色属性 EPA.</summary>
public enum EPA 
{
	NitrogenAcceleration,
	EnginePower,
	TireGrip,
	Spring,
	MaximumSpeed,
	NitrogenMultiple,
	FractionMultiple,
	RewardExpMultiple,
	RewardGoldMultiple,
	/// <summary>
	/// MAX equals nine, the count of the attributes listed before it.
	/// </summary>
	MAX,
}
