/*
 * Defines talent rows with a type, prerequisite talents, point cost, icon, and the stat bonuses
 * and reward multipliers a talent gives, indexed by ID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class TalentBase
{
    [ProtoMember(1), Description("天赋ID")] public int ID;
    [ProtoMember(2), Description("类型")] public int Type;
    /// <summary>
    /// PrePose is an array of talent IDs here, unlike the single int PrePose of LevelSetup, so a
    /// talent can list several prerequisites.
    /// </summary>
    [ProtoMember(3), Description("前置天赋")] public int[] PrePose;
    [ProtoMember(4), Description("名称")] public string Name;
    [ProtoMember(5), Description("升级消耗天赋点")] public int Point;
    [ProtoMember(6), Description("图标")] public string Icon;
    [ProtoMember(7), Description("氮气加速")] public int NitrogenAcceleration;
    [ProtoMember(8), Description("引擎动力")] public int EnginePower;
    [ProtoMember(9), Description("轮胎抓地力（百分比）")] public int TireGrip;
    [ProtoMember(10), Description("悬挂弹簧")] public int Spring;
    [ProtoMember(11), Description("最高速度")] public int MaximumSpeed;
    [ProtoMember(12), Description("获得氮气倍数")] public int NitrogenMultiple;
    [ProtoMember(13), Description("获得分数倍数")] public int FractionMultiple;
    [ProtoMember(14), Description("获得经验倍数")] public int RewardExpMultiple;
    [ProtoMember(15), Description("获得金币倍数")] public int RewardGoldMultiple;
}

public class TalentBaseManager : TableManager<TalentBase, TalentBaseManager>
{
    /// <summary>
    /// Keyed by talent ID, so each ID from PrePose can be passed straight to GetItem.
    /// </summary>
    public override long Key(TalentBase item)
    {
        return item.ID;
    }
}
