/*
 * Protobuf contract for an inventory item: ID, Base, Num and Attrib are serialized with tags 1 to
 * 4, while ItemBase is not and must be filled by Init from the table row for Base. ToEquipItem
 * wraps an item only when its looked-up base type is equipment.
 */
using ProtoBuf;
// 道具
[ProtoContract]
public class Item : ICommand
{   
    public Item()
    {
        // Attrib starts as an empty attribute object rather than null.
        Attrib = new ItemAttrib();
    }

    [ProtoMember(1)]
    public int ID
    {
        get;
        set;
    }

    [ProtoMember(2)]
    public int Base
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public int Num
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public ItemAttrib Attrib
    {
        get;
        set;
    }
    // 基本信息
    public ItemBase ItemBase
    {
        get;
        set;
    }

    // 道具初始化
    public bool Init()
    {
        // Returns false and leaves ItemBase null when Base has no table row, which also makes
        // ToEquipItem return null.
        this.ItemBase = Singleton<ItemBaseManager>.Instance.GetItem(this.Base);
        if (this.ItemBase == null)
        {
            UnityEngine.Debug.LogErrorFormat("Item: 找不到表格数据ItemBase[{0}]", this.Base);
            return false;
        }
        return true;
    }

    // 获取装备
    public EquipItem ToEquipItem()
    {
        if (this.ItemBase != null && this.ItemBase.MainType == (int)EItemMain.EQUIP)
        {
            return new EquipItem(this);
        }
        return null;
    }
}

// 道具属性
[ProtoContract]
public class ItemAttrib : ICommand
{
    public ItemAttrib()
    {
    }

    // 是否装备 1:装备 0:不装备
    [ProtoMember(1)]
    public int Equiped
    {
        get;
        set;
    }

    // 等级
    [ProtoMember(2)]
    public int Level
    {
        get;
        set;
    }

    // 是否玩家已装备
    public bool PlayerEquiped
    {
        // Only EQUIP (1) counts as equipped.
        get { return this.Equiped == (int)EItemEquip.EQUIP; }
    }
}
