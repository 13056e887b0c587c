/// <summary>品质。</summary>
public enum EItemQuality
{
	/// <summary>
	/// Numbering starts at one, so zero has no named quality here.
	/// </summary>
	GREEN = 1,
	BLUE = 2,
	PURPLE = 3,
	ORANGE = 4,
}
