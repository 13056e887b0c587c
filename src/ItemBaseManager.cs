/*
 * Defines the item row, with display data, main and sub type flags, level, quality, price,
 * decomposition and synthesis values, a stack limit and a chapter, plus a manager that indexes
 * items by ID.
 */
using System.ComponentModel;
using ProtoBuf;

/// <summary>
/// Protobuf tags 1 to 15 decide how stored table bytes map onto these fields; changing a tag number
/// breaks reading existing data.
/// </summary>
[ProtoContract]
public class ItemBase
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("介绍")] public string Name;
    [ProtoMember(3), Description("图标")] public string Icon;
    [ProtoMember(4), Description("描述说明")] public string Desc;
    [ProtoMember(5), Description("主类标示")] public int MainType;
    [ProtoMember(6), Description("子类标示")] public int SubType;
    [ProtoMember(7), Description("等级")] public int Level;
    [ProtoMember(8), Description("基础品质")] public int Quality;
    [ProtoMember(9), Description("模型")] public string Model;
    [ProtoMember(10), Description("购买价格")] public int Gold;
    [ProtoMember(11), Description("分解")] public int Decomposition;
    [ProtoMember(12), Description("合成")] public int Synthesis;
    [ProtoMember(13), Description("叠加上限")] public int OverlapLimit;
    [ProtoMember(14), Description("特效")] public string Effect;
    [ProtoMember(15), Description("所属章节")] public int Chapter;
}

/// <summary>
/// Key returns ID unchanged, so GetItem(long) takes the item ID directly and returns null when no
/// item has it.
/// </summary>
public class ItemBaseManager : TableManager<ItemBase, ItemBaseManager>
{
    public override long Key(ItemBase item)
    {
        return item.ID;
    }
}
