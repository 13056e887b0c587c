/*
 * Wraps the backpack package as protobuf tag 1, creating an empty one by default. Init forwards to
 * it.
 */
using ProtoBuf;

/// <summary>
/// 包裹数据组
/// </summary>
[ProtoContract]
public class Packages
{
    [ProtoMember(1)]
    public Package BackPack
    {
        get;
        set;
    }

    public Packages()
    {
        this.BackPack = new Package();
    }

    public void Init()
    {
        this.BackPack.Init();
    }
}
