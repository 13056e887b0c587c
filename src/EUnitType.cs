/// <summary></summary>
public enum EUnitType
{
	/// <summary>
	/// NONE is the default value 0.
	/// </summary>
	NONE,
	LOCAL_PLAYER, // 本地玩家
	OTHER_PLAYER, // 联网对战中网络上游戏的玩家
}
