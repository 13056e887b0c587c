/*
 * Holder that survives scene loads, with the UI and HUD roots and the list of open windows; the
 * last one to wake becomes Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowRoot : MonoBehaviour
{
    public static WindowRoot Instance { get; private set; }

    public GameObject UI;
    public GameObject HUD;
    public List<BaseWindow> BaseWindows = new List<BaseWindow>();


    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }
}
