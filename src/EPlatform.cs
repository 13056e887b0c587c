/// <summary>
/// Two target platforms; PC is zero and therefore the default.
/// </summary>
public enum EPlatform
{
	PC,
	PS4,
}
