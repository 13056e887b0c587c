/*
 * Holds a player's account data as a protobuf contract with tags 1 to 10. PlayerDataManager sets
 * new-player defaults and spends Gold and Gem against config costs.
 */
using ProtoBuf;

/// <summary>
/// 用户属性数据类
/// </summary>
[ProtoContract]
public class UserAttrib : ICommand
{
    [ProtoMember(1)]
    public string ID;

    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public int Role;

    [ProtoMember(4)]
    public int Level;

    [ProtoMember(5)]
    public int AccountLevel;

    [ProtoMember(6)]
    public int Exp;

    [ProtoMember(7)]
    public int Gold;

    [ProtoMember(8)]
    public int Gem;

    [ProtoMember(9)]
    public string Icon;

    [ProtoMember(10)]
    public int MapPoint;
}
