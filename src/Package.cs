/*
 * Keeps a player's items in a dictionary keyed by a per-package counter, and serializes both with
 * protobuf as tags 1 and 2. AddItem increments Key and uses it as both the new item's ID and its
 * dictionary key, so Key has to be saved together with Items for IDs to stay unique across loads.
 * Every lookup by base ID scans all values. Init forwards to each item's Init, and the load paths
 * call it after deserializing.
 */
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 包裹子系统
/// </summary>
[ProtoContract]
public class Package
{
    [ProtoMember(1)]
    public Dictionary<int, Item> Items
    {
        get;
        set;
    }

    [ProtoMember(2)]
    public int Key
    {
        get;
        set;
    }

    public Package()
    {
        this.Items = new Dictionary<int, Item>();
        this.Key = 0;
    }

    public bool Init()
    {
        foreach (Item item in this.Items.Values)
        {
            item.Init();
        }
        return true;
    }

    /// <summary>
    /// Returns true on the first item whose Base matches, whatever its Num.
    /// </summary>
    public bool ExistItemWithBase(int baseID)
    {
        foreach (Item item in this.Items.Values)
        {
            if (item.Base == baseID)
            {
                return true;
            }
        }
        return false;
    }

    public Item FindItem(int id)
    {
        Item result = null;
        this.Items.TryGetValue(id, out result);
        return result;
    }

    /// <summary>
    /// When several items share a base ID, dictionary enumeration order decides which one is
    /// returned.
    /// </summary>
    public Item FindItemWithBase(int baseID)
    {
        foreach (Item item in this.Items.Values)
        {
            if (item.Base == baseID)
            {
                return item;
            }
        }
        return null;
    }

    public Item FindEquipItemWithBase(int baseID)
    {
        foreach (Item item in this.Items.Values)
        {
            if (item.ItemBase != null && item.ItemBase.MainType == (int)EItemMain.EQUIP && item.Base == baseID)
            {
                return item;
            }
        }
        return null;
    }

    public List<Item> FindItemsWithBase(int baseID)
    {
        List<Item> list = new List<Item>();
        foreach (Item item in this.Items.Values)
        {
            if (item.Base == baseID)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Sums Num over all matching items, so stacks of 3 and 2 give 5. Gives 0 when nothing matches.
    /// </summary>
    public int FindItemCountWithBase(int baseID)
    {
        int count = 0;
        foreach (Item item in this.Items.Values)
        {
            if (item.Base == baseID)
            {
                count += item.Num;
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the worn equipment in a sub-slot. Items with a null ItemBase are skipped before
    /// Attrib and SubType are read.
    /// </summary>
    public Item FindEquipItemWithSub(int sub)
    {
        foreach (Item item in this.Items.Values)
        {
            if (item.ItemBase != null && item.ItemBase.MainType == (int)EItemMain.EQUIP && item.Attrib.PlayerEquiped && item.ItemBase.SubType == sub)
            {
                return item;
            }
        }
        return null;
    }

    public List<Item> FindEquipItems()
    {
        List<Item> list = new List<Item>();
        foreach (Item item in this.Items.Values)
        {
            if (item.ItemBase != null && item.ItemBase.MainType == (int)EItemMain.EQUIP && item.Attrib.PlayerEquiped)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Key is incremented first, so the first item in a fresh package gets ID 1. Add throws if that
    /// key is already present. Every new item starts at level 1.
    /// </summary>
    public Item AddItem(int baseID, int num)
    {
        this.Key++;
        Item item = new Item();
        item.ID = this.Key;
        item.Base = baseID;
        item.Num = num;
        item.Attrib.Level = 1;
        item.Init();
        this.Items.Add(this.Key, item);
        return item;
    }

    /// <summary>
    /// Returns true even when the ID was not present.
    /// </summary>
    public bool RemoveItem(int id)
    {
        this.Items.Remove(id);
        return true;
    }
}
