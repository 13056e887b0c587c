// 装备物品
public class EquipItem
{
    private Item mItem;
    private EquipAttrib mEquipAttrib;

    /// <summary>
    /// Wraps an item and fetches its equip attributes by the item's Base id; when the table has no
    /// row the error is logged and EquipAttrib stays null.
    /// </summary>
    public EquipItem(Item item)
    {
        mItem = item;
       
        mEquipAttrib = Singleton<EquipAttribManager>.Instance.GetItem(item.Base);
        if (mEquipAttrib == null)
        {
            UnityEngine.Debug.LogErrorFormat("EquipItem: 找不到表格数据EquipAttribManager ID[{0}]", item.Base);
        }
    }

    // 道具
    public Item Item
    {
        get { return mItem; }
    }
    // 基本信息
    public ItemBase ItemBase
    {
        get { return mItem.ItemBase; }
    }

    // 道具属性
    public EquipAttrib EquipAttrib
    {
        get { return mEquipAttrib; }
    }
}
