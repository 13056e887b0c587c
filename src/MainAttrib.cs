/*
 * Holds a player's boosted attributes as a protobuf contract with tags 1 to 9. The new-player path
 * in PlayerDataManager fills the first five from a PlayerAttrib row.
 */
using ProtoBuf;

/// <summary>
/// 玩家属性数据类（加成后）
/// </summary>
[ProtoContract]
public class MainAttrib : ICommand
{
    [ProtoMember(1)]
    public int NitrogenAcceleration;

    [ProtoMember(2)]
    public int EnginePower;

    [ProtoMember(3)]
    public int TireGrip;

    [ProtoMember(4)]
    public int Spring;

    [ProtoMember(5)]
    public int MaximumSpeed;

    [ProtoMember(6)]
    public int NitrogenMultiple;

    [ProtoMember(7)]
    public int FractionMultiple;

    [ProtoMember(8)]
    public int RewardExpMultiple;

    [ProtoMember(9)]
    public int RewardGoldMultiple;
}
