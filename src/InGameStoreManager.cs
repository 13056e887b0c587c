/*
 * Holds in-race store entries with an ID, a name and a price as protobuf rows, and looks them up
 * by ID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class InGameStore
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("名称")] public string Name;
    [ProtoMember(3), Description("价格")] public int Price;
}

public class InGameStoreManager : TableManager<InGameStore, InGameStoreManager>
{
    public override long Key(InGameStore item)
    {
        return item.ID;
    }
}
