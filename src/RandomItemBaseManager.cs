/*
 * Holds random item entries, each with a type, a weight and a prefab path, as protobuf rows, and
 * returns an entry by its ID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class RandomItemBase
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("类型")] public int Type;
    [ProtoMember(3), Description("权重")] public int Weights;
    [ProtoMember(4), Description("预设体")] public string Prefab;
}

public class RandomItemBaseManager : TableManager<RandomItemBase, RandomItemBaseManager>
{
    public override long Key(RandomItemBase item)
    {
        return item.ID;
    }
}
