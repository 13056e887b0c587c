/// <summary></summary>
public enum EFixedSceneID
{
	/// <summary>
	/// Spaced by 1000, unlike ESceneType's 1 to 4.
	/// </summary>
	NONE	= 0,		// 不切换场景
	STARTUP = 1000,		// 启动
	LOGIN	= 2000,		// 登陆
	MAIN	= 3000,		// 主场景
	INGAME	= 4000,		// 游戏中
}
