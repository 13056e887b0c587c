/*
 * Describes each race level: its mode flags, scenes, difficulty, time limit, lap count, chapter,
 * prerequisite level and clear reward. Levels are indexed by ID.
 */
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// The tag numbers fix the field order in the stored data; the Description texts are labels only
/// and play no part in reading.
/// </summary>
[ProtoContract]
public class LevelSetup
{
    [ProtoMember(1), Description("编号")] public int ID;
    [ProtoMember(2), Description("类型")] public int Type;
    [ProtoMember(3), Description("道具赛")] public int PropsMatch;
    [ProtoMember(4), Description("风格")] public int Skin;
    /// <summary>
    /// Reverse and Night are stored as ints, not bools.
    /// </summary>
    [ProtoMember(5), Description("反向")] public int Reverse;
    [ProtoMember(6), Description("黑夜")] public int Night;
    [ProtoMember(7), Description("名称")] public string Name;
    [ProtoMember(8), Description("场景")] public string Scene;
    [ProtoMember(9), Description("多场景")] public int[] Scenes;
    [ProtoMember(10), Description("描述")] public string Desc;
    [ProtoMember(11), Description("图标")] public string Icon;
    [ProtoMember(12), Description("难度")] public int Difficulty;
    [ProtoMember(13), Description("副本时间")] public int LimitTime;
    [ProtoMember(14), Description("圈数")] public int Ring;
    [ProtoMember(15), Description("章节ID")] public int Chapter;
    [ProtoMember(16), Description("前置关卡")] public int PrePose;
    [ProtoMember(17), Description("通关奖励")] public int ClearReward;
    [ProtoMember(18), Description("背景音乐")] public string BackgroundMusic;
}

/// <summary>
/// Levels are keyed by ID alone, so GetItem(id) returns the level row, or null when the ID is
/// missing.
/// </summary>
public class LevelSetupManager : TableManager<LevelSetup, LevelSetupManager>
{
    public override long Key(LevelSetup item)
    {
        return item.ID;
    }
}
