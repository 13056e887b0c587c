/// <summary>请求操作码 EOpCode.</summary>
public enum EOpCode : byte
{
	/// <summary>
	/// Backed by a byte, so codes can range from 0 to 255; the codes listed here run from 0 to 13
	/// with no gaps.
	/// </summary>
	RequestInGameCmd = 0,
	RequestEquipmentCmd = 1,
	RequestEquipmentCarCmd = 2,
	RequestChest = 3,
	RequestSynthesis = 4,
	RequestChangeUserInfoCmd = 5,
	RequestBuyCmd = 6,
	RequestLevelUp = 7,
	RequestBestTimeCmd = 8,
	RequestSyncLevelCmd = 9,
	RequestClearRewardCmd = 10,
	RequestClickLevelSetupCmd = 11,
	RequestComplteQuestCmd = 12,
	RequestUpTalent = 13,
}
