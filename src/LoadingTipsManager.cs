/*
 * Holds numbered tip strings as protobuf rows and returns a tip row by its ID through the
 * inherited lookup.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class LoadingTips
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("提示")] public string Tips;
}

public class LoadingTipsManager : TableManager<LoadingTips, LoadingTipsManager>
{
    public override long Key(LoadingTips item)
    {
        return item.ID;
    }
}
