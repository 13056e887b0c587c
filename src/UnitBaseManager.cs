/*
 * Defines unit rows with a name, description, icon, a prefab and a separate display prefab, and
 * looks units up by ID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class UnitBase
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("名称")] public string Name;
    [ProtoMember(3), Description("描述")] public string Desc;
    [ProtoMember(4), Description("图标")] public string Icon;
    [ProtoMember(5), Description("预置物")] public string Prefab;
    [ProtoMember(6), Description("展示预置物")] public string ShowPrefab;
}

public class UnitBaseManager : TableManager<UnitBase, UnitBaseManager>
{
    /// <summary>
    /// GetItem(id) returns null when no unit has that ID.
    /// </summary>
    public override long Key(UnitBase item)
    {
        return item.ID;
    }
}
