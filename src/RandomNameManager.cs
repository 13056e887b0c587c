/*
 * Holds a list of names as protobuf rows, one per ID, and returns a row by ID through the
 * inherited lookup.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class RandomName
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("名称")] public string Name;
}

public class RandomNameManager : TableManager<RandomName, RandomNameManager>
{
    public override long Key(RandomName item)
    {
        return item.ID;
    }
}
