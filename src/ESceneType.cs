/// <summary>
/// Serializable scene kinds numbered zero to five; NONE is the default.
/// </summary>
[System.Serializable]
public enum ESceneType
{
	NONE		= 0,
	STARTUP		= 1,
	LOGIN		= 2,
	MAIN		= 3,
	INGAME		= 4,
	ONLINE_PVP	= 5,
}
