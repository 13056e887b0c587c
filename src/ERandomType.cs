/// <summary></summary>
public enum ERandomType
{
	/// <summary>
	/// Starts at one, so zero has no named random type.
	/// </summary>
	Item = 1,
	Skill = 2,
}
