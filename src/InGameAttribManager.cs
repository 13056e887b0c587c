/*
 * Defines per-level in-race attribute rows and a manager keyed on ID and Level together, so each
 * ID can have one row per level.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class InGameAttrib
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("等级")] public int Level;
    [ProtoMember(3), Description("氮气加速")] public int NitrogenAcceleration;
    [ProtoMember(4), Description("引擎动力")] public int EnginePower;
    [ProtoMember(5), Description("轮胎抓地力")] public int TireGrip;
    [ProtoMember(6), Description("悬挂弹簧")] public int Spring;
    [ProtoMember(7), Description("最高速度")] public int MaximumSpeed;
    [ProtoMember(8), Description("获得氮气倍数")] public int NitrogenMultiple;
    [ProtoMember(9), Description("获得分数倍数")] public int FractionMultiple;
    [ProtoMember(10), Description("获得经验倍数")] public int RewardExpMultiple;
    [ProtoMember(11), Description("获得金币倍数")] public int RewardGoldMultiple;
}

public class InGameAttribManager : TableManager<InGameAttrib, InGameAttribManager>
{
    public override long Key(InGameAttrib item)
    {
        // ID fills the upper 32 bits and Level the lower, e.g. ID 5, Level 2 gives 5 × 2^32 + 2 =
        // 21474836482.
        return ((long)item.ID << 32) + item.Level;
    }
    /// <summary>
    /// Builds the same composite key as Key, so GetItem(5, 2) finds the row stored with ID 5 and
    /// Level 2.
    /// </summary>
    public InGameAttrib GetItem(int key1, int key2)
    {
        return GetItem(((long)key1 << 32) + key2);
    }
}
