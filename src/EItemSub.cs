/// <summary>物品子类型。</summary>
public enum EItemSub
{
	/// <summary>
	/// Sub-types start at one, leaving zero without a named sub-type.
	/// </summary>
	Light = 1,
	Bumper = 2,
	Tail = 3,
	Flag = 4,
	Pipe = 5,
}
