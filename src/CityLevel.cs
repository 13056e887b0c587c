/*
 * Level subclass that, once loading finishes, runs the one-shot static StartHandler or opens the
 * in-game main window when none is set. OnAwake stores it in its own static Instance, which hides
 * BaseLevel.Instance but points at the same object.
 */
using UnityEngine;
using DG.Tweening;

/**
 * @brief 玩家对战场景0 2001
 */
public class CityLevel : BaseLevel
{
    public static StartEventHandler StartHandler;
    
    // 汽车 隐藏还是显示(主页不显示)
    private Transform mCar;
    //宝箱
    private Transform mChest;    
    private Transform mMapCity;
    private Transform mMapInside;
	
	public static CityLevel Instance
    {
        get;
        private set;
    }

    // Loading结束回调
    public override void OnLoadingFinished()
    {
        // Clearing the handler after the call means it runs for only one load.
        if (StartHandler != null)
        {
            StartHandler();
            StartHandler = null;
        }
        else
        {            
            // 打开玩家UI
            Window<InGameMainWnd>.Open();
        }
        base.OnLoadingFinished();
    }


    // Awake回调
    public override void OnAwake()
    {
        Instance = this;
        base.OnAwake();
    }

    public void Init()
    {
    }

    public delegate void StartEventHandler();
}
