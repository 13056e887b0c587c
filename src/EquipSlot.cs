/*
 * Holds the GameObject currently worn in this slot; the setter accepts null and does nothing else.
 */
using UnityEngine;

/**
 * @brief 装备位
 */
public class EquipSlot : MonoBehaviour
{
    private GameObject mEquipObject;

    // 装备的实物
    public GameObject EquipObject
    {
        get { return mEquipObject; }		
		set { mEquipObject = value; }
    }
}
