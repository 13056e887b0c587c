/*
 * Two spawn modes, Static and OnDirection; Static is zero and the default.
 */
namespace MagicalFX
{
	public enum SpawnMode
	{
		Static = 0,
		OnDirection = 1,
	}
}
