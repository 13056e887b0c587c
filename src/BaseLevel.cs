/*
 * Base MonoBehaviour for battle levels. Unity's Awake, Start, Update and OnDestroy messages
 * forward to virtual hooks that subclasses override, and Awake stores the component in the static
 * Instance before calling OnAwake. The level timer adds frame time only between OnFight and OnWin
 * or OnLose, and OnComplete raises the Complete flag. Overrides of OnFight, OnComplete, OnWin and
 * OnLose must call the base method, or the timer and flag stop changing. Nothing in this class
 * calls the loading or result hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

/**
 * @brief 战斗关卡基类
 */
public class BaseLevel : MonoBehaviour
{		
    // 关卡副本时间
    private float mLevelTime;
    // 是否开始计时
    private	bool mUpdateLevelTime;
    // 完成
    private bool mComplete;

    /// <summary>
    /// Set in Awake; if several levels wake, the one whose Awake runs last is kept.
    /// </summary>
    public static BaseLevel Instance
    {
        get;
        private set;
    }
    // 关卡副本时间
    public float LevelTime
    {
        get { return mLevelTime; }
    }

    // 是否开始计时
    public bool UpdateLevelTime
    {
        get { return mUpdateLevelTime; }
    }

    // 完成
    public bool Complete
    {
        get { return mComplete; }
    }

    // Loading结束回调
    public virtual void OnLoadingFinished()
    {
    }

    // Loading延迟结束回调
    public virtual void OnLoadingDelayFinished()
    {
    }

    // Awake回调
    public virtual void OnAwake()
    {
    }

    // 开始回调
    public virtual void OnStart()
    {
    }

    // 每帧刷新(场景内事件回调)
    public virtual void OnUpdate()
    {
    }

    // 退出场景回调
    public virtual void OnExit()
    {
    }

    // 副本战斗开始, 开始计时
    public virtual void OnFight()
    {        
        mUpdateLevelTime = true;
    } 

    // 副本完成
    public virtual void OnComplete()
    {
        mComplete = true;
    }

    // 副本倒计时完成
    public virtual void OnCountdown()
    {
    }

    // 副本进入排名排序
    public virtual void OnRankSort()
    {
    }

    // 玩家胜利
    public virtual void OnWin()
    {
        mUpdateLevelTime = false;
    }

    // AI胜利
    public virtual void OnLose()
    {
        mUpdateLevelTime = false;
    }

    private void Awake()
    {
        Instance = this;
        this.OnAwake();        
    }

    private void Start()
    {
        this.OnStart();
    }

    /// <summary>
    /// Time is added before OnUpdate runs, so a subclass reading LevelTime in OnUpdate already sees
    /// this frame's delta; nothing here resets the total.
    /// </summary>
    private void Update()
    {
        // 开始计时
        if (mUpdateLevelTime)
        {
            mLevelTime += Time.deltaTime;
        }

        OnUpdate();
    }

    private void OnDestroy()
    {
        this.OnExit();
    }

    /// <summary>
    /// Coroutine that looks up the table row for the local player's role and stops after logging if
    /// it is missing.
    /// </summary>
    public IEnumerator SpawnLocalPlayer()
    {
        UnitBase unitBase = Singleton<UnitBaseManager>.Instance.GetItem(Singleton<PlayerDataManager>.Instance.UserAttrib.Role);
        if (unitBase == null)
        {
            Debug.LogErrorFormat("BaseLevel: 找不到表格数据UnitBase[{0}]", Singleton<PlayerDataManager>.Instance.UserAttrib.Role);
            yield break;
        }           
    }

    /// <summary>
    /// Same role lookup without a coroutine, then searches the scene for an object named Respawn1.
    /// </summary>
    public void SpawnOffineLocalPlayer()
    {

        UnitBase unitBase = Singleton<UnitBaseManager>.Instance.GetItem(Singleton<PlayerDataManager>.Instance.UserAttrib.Role);
        if (unitBase == null)
        {
            Debug.LogErrorFormat("OfflineTurbulenceLevel: 找不到表格数据UnitBase[{0}]", Singleton<PlayerDataManager>.Instance.UserAttrib.Role);
            return;
        }        

        GameObject candidate = GameObject.Find("Respawn1");

    }
}
