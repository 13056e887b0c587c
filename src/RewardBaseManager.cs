/*
 * Defines reward rows with a name, a description and amounts of gold, gems and experience, looked
 * up by RewardID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class RewardBase
{
    [ProtoMember(1), Description("奖励ID")] public int RewardID;
    [ProtoMember(2), Description("奖励名称")] public string RewardName;
    [ProtoMember(3), Description("奖励描述")] public string RewardDesc;
    [ProtoMember(4), Description("游戏币")] public int Gold;
    [ProtoMember(5), Description("美元")] public int Gem;
    [ProtoMember(6), Description("经验")] public int Exp;
}

public class RewardBaseManager : TableManager<RewardBase, RewardBaseManager>
{
    /// <summary>
    /// RewardID is the key, so GetItem takes a reward ID and returns null if no row has it.
    /// </summary>
    public override long Key(RewardBase item)
    {
        return item.RewardID;
    }
}
