/// <summary>副本难度; the records hold one slot per value.</summary>
public enum EGameDifficulty
{
	Simple = 0,
	Common = 1,
	Difficult = 2,
}
