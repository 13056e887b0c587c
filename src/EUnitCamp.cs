/// <summary></summary>
public enum EUnitCamp 
{
	/// <summary>
	/// NONE is zero, the camp of a unit whose camp is never set.
	/// </summary>
	NONE,
	FRIEND,
	ENEMY,
}
