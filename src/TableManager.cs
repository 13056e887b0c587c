/*
 * Loads one table per row type from a resource: it undoes a one-byte XOR, decompresses the data
 * and deserializes it into an array of rows. It then indexes the rows by a key that each subclass
 * computes. GetItem goes through a sorted map from key to index, while GetItems and ForEach scan
 * the array for rows whose keys share the same upper 32 bits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using DG.Tweening;

public abstract class TableManager<T, U> : Singleton<U>
{
    [ProtoContract]
    private class ItemArray
    {
        [ProtoMember(1)]
        public T[] Items;
    }

    private ItemArray mItemArray;
    /// <summary>
    /// Maps each row key to its position in the item array; when keys repeat, the later row's index
    /// overwrites the earlier one.
    /// </summary>
    private SortedDictionary<long, int> mItemMap = new SortedDictionary<long, int>();

    internal TableManager()
    {
        string name = typeof(T).ToString();
        TextAsset textAsset = ResourcesManager.Load<TextAsset>("Table", name);
        if (textAsset == null)
        {
            Debug.LogErrorFormat("TableManager: 找不到表格数据数据[{0}]", name);
            // Returning here leaves the map empty, so GetItem returns default(T) for every key.
            return;
        }

        byte[] buffer = textAsset.bytes;
        // The last byte is the XOR key for every byte before it, and is itself left unchanged.
        byte secret = buffer[buffer.Length - 1];
        for (int i = 0; i < buffer.Length - 1; ++i)
        {
            buffer[i] ^= secret;
        }
        buffer = Zlib.DeCompress(buffer);
        mItemArray = GlobalScript.Deserialize<ItemArray>(buffer);
        for (int i = 0; i < mItemArray.Items.Length; ++i)
        {
            // Key is a virtual call made from the base constructor, so overrides must use only the
            // item and not fields of the subclass.
            long k = Key(mItemArray.Items[i]);
            if (mItemMap.ContainsKey(k))
            {
                Debug.LogErrorFormat("TableManager: 存在重复Key表格数据[{0}] ID[{1}]", name, i);
            }
            mItemMap[k] = i;
        }
    }
    public abstract long Key(T item);
    public T GetItem(long key)
    {
        int idx;
        if (mItemMap.TryGetValue(key, out idx))
            return mItemArray.Items[idx];
        return default(T);
    }
    public T[] GetAllItem()
    {
        return mItemArray.Items;
    }
    public ArraySegment<T> GetItems(int key)
    {
        // For key 3 this scans rows with keys from 3 × 2^32 up to but not including 4 × 2^32; the
        // result is complete only when rows are stored in ascending key order.
        long begin = ((long)key) << 32;
        long end = ((long)(key + 1)) << 32;
        int start = 0, length = 0;
        T[] array = mItemArray.Items;
        while (start < array.Length && Key(array[start]) < begin)
            ++start;
        while (start + length < array.Length && Key(array[start + length]) < end)
            ++length;
        return new ArraySegment<T>(array, start, length);
    }
    public delegate bool CallbackHandler(T item);
    public void ForEach(int key, CallbackHandler handler)
    {
        var items = this.GetItems(key);
        for (int i = 0; i < items.Count; ++i)
        {
            T item = items.Array[items.Offset + i];
            // Returning false from the handler ends the loop early.
            if (!handler(item))
                break;
        }
    }
}
