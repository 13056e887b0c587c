/*
 * Defines per-ID lists of avatar icons, unit IDs for three difficulties, five item lists, and
 * in-race upgrade types and levels, looked up by ID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class RandomAI
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("头像")] public string[] Icon;
    [ProtoMember(3), Description("简单")] public int[] UnitBaseIDSimple;
    [ProtoMember(4), Description("普通")] public int[] UnitBaseIDCommon;
    [ProtoMember(5), Description("困难")] public int[] UnitBaseIDDifficult;
    [ProtoMember(6), Description("道具1")] public int[] ItemBaseI;
    [ProtoMember(7), Description("道具2")] public int[] ItemBaseII;
    [ProtoMember(8), Description("道具3")] public int[] ItemBaseIII;
    [ProtoMember(9), Description("道具4")] public int[] ItemBaseIV;
    [ProtoMember(10), Description("道具5")] public int[] ItemBaseV;
    /// <summary>
    /// LevelUpType and LevelUpLv are separate arrays; nothing here ties their entries together or
    /// checks that their lengths match.
    /// </summary>
    [ProtoMember(11), Description("局内升级类型")] public int[] LevelUpType;
    [ProtoMember(12), Description("局内升级等级")] public int[] LevelUpLv;
}

public class RandomAIManager : TableManager<RandomAI, RandomAIManager>
{
    public override long Key(RandomAI item)
    {
        return item.ID;
    }
}
