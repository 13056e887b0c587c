/// <summary></summary>
public enum EItemSell
{
	/// <summary>
	/// Zero is not sellable and one is sellable; the default is zero.
	/// </summary>
	UNSELL = 0,
	SELL = 1,
}
