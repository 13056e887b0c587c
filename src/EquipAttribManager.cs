/*
 * Defines the protobuf row for equipment attribute bonuses and reward multipliers, and a table
 * manager that looks these rows up by ID alone.
 */
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Tags 1 to 11 fix how the stored table bytes map onto these fields, so renumbering a member stops
/// existing data from loading correctly.
/// </summary>
[ProtoContract]
public class EquipAttrib
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("名字")] public string Name;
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

/// <summary>
/// The key is the plain ID, so the inherited GetItem(long) finds a row directly by that ID.
/// </summary>
public class EquipAttribManager : TableManager<EquipAttrib, EquipAttribManager>
{
    public override long Key(EquipAttrib item)
    {
        return item.ID;
    }
}
