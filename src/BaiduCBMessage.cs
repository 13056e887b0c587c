/*
 * Sets up the ad network and three ad units (interstitial, rewarded video, exit) and routes their
 * callbacks and the native SDK's JSON callbacks into the game. Awake initialises the network and
 * the action queue, and Start creates the ads, so the queue exists before any callback can
 * enqueue. Callbacks that touch game windows are queued, and Update runs them one per frame on
 * Unity's main thread. The rewarded-video readiness flag lives in BaiduGameSDK.mVideoIsReady and
 * is written here by the playable, result and reload paths.
 */
using DAP;
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;

public class BaiduCBMessage : MonoBehaviour
{
  /// <summary>
  /// Filled in Awake from the TextAsset named dap_cfg under Resources; a missing asset makes the
  /// .text access throw before InitDap runs.
  /// </summary>
  string cp_configJson = string.Empty;
  private static int INTERSTITIAL_PID = 157686;
  private static int VIDEO_PID = 157688;
  private static int EXIT_PID = 157685;
  /// <summary>
  /// ConcurrentQueue lets ad callbacks hand work over to Update from any thread without a lock.
  /// </summary>
  ConcurrentQueue<Action> actions;
  ExitAd exitAd;
  bool exitAdInit;
  void Awake()
  {
    cp_configJson = Resources.Load<TextAsset>("dap_cfg").text;
    Debug.Log("====>>init dap");
    DuAdNetworkForUnity.InitDap(cp_configJson);
    actions = new ConcurrentQueue<Action>();
  }
  void Start()
  {
    Debug.Log("====>>dap init interstitial");
    // Stored in BaiduGameSDK's static field so getBlockView can load it later without a reference
    // to this component.
    BaiduGameSDK.interstitialAd = new InterstitialAd(INTERSTITIAL_PID);
    BaiduGameSDK.interstitialAd.RigisterGameObject(this.gameObject);
    // The ad is shown as soon as it arrives, so calling getBlockView both loads and shows it.
    BaiduGameSDK.interstitialAd.InterstitialAdReceive = delegate ()
    {
      Debug.Log("====>>InterstitialAdReceive");
        BaiduGameSDK.interstitialAd.ShowAd();    
    };
    BaiduGameSDK.interstitialAd.InterstitialAdPresent = delegate ()
    {
      Debug.Log("====>>InterstitialAdPresent");
    };
    BaiduGameSDK.interstitialAd.InterstitialAdClicked = delegate ()
    {
      Debug.Log("====>>InterstitialAdClicked");
    };
    // Dismissal and error both queue InterstitialAdEnd, so the fight-finish window continues
    // whichever way the ad ends; only dismissal requests a new fill.
    BaiduGameSDK.interstitialAd.InterstitialAdDismissed = delegate ()
    {
      Debug.Log("====>>InterstitialAdDismissed");
      actions.Enqueue(() => {
        Debug.Log("====>>AdDismissed InterstitialAdEnd");
        Window<FightFinishWnd>.Instance.InterstitialAdEnd();
      });
      BaiduGameSDK.interstitialAd.FillAd();
    };
    BaiduGameSDK.interstitialAd.InterstitialAdError = delegate (int errorCode)
    {
      Debug.Log("====>>InterstitialAdError : " + errorCode);
      actions.Enqueue(() => {
        Debug.Log("====>>InterstitialAdEnd");
        Window<FightFinishWnd>.Instance.InterstitialAdEnd();
      });
    };
    BaiduGameSDK.interstitialAd.FillAd();

    // video
    Debug.Log("====>>dap init video");
    BaiduGameSDK.videoAd = new VideoAd(VIDEO_PID);
    BaiduGameSDK.videoAd.RigisterGameObject(this.gameObject);
    // Reward is granted only for a successful view while the fight-finish window exists: the
    // window closes and the level continues, in that order.
    BaiduGameSDK.videoAd.VideoAdEnd = delegate (bool isSuccessfulView, bool isCallToActionClicked)
    {
      Debug.Log("====>>isSuccessfulView : " + isSuccessfulView + ", isCallToActionClicked : " + isCallToActionClicked);
      // Requests the next video right away; getVideoView loads only when no ad is already
      // playable.
      BaiduGameSDK.getVideoView();
      if (isSuccessfulView){
        if (Window<FightFinishWnd>.Exist){
          actions.Enqueue(() => {
            Debug.Log("====>>VideoAdEnd");
            Window<FightFinishWnd>.Close();
            GameLevel.Instance.Continue();
          });
        }
      }
    };
    BaiduGameSDK.videoAd.VideoAdError = delegate (int errorCode)
    {
      Debug.Log("====>>VideoErrorCode : " + errorCode);
    };
    // Marks the video ready for the game; OnVideoSuccess and getVideoView clear the flag again.
    BaiduGameSDK.videoAd.VideoAdPlayable = delegate ()
    {
      Debug.Log("====>>VideoAdPlayable");
      BaiduGameSDK.mVideoIsReady = true;
    };
    BaiduGameSDK.videoAd.VideoAdStart = delegate ()
    {
      Debug.Log("====>>VideoAdStart");
    };
    BaiduGameSDK.getVideoView();
    //退出三方广告
    exitAd = new ExitAd(EXIT_PID);
    // Set before the callbacks are wired and before Load finishes, so Escape may call Show on an
    // ad that has not yet been received.
    exitAdInit = true;
    exitAd.ExitAdError = delegate (int errorCode)
    {
      Debug.Log("ExitAdError : " + errorCode);
    };
    exitAd.ExitAdReceived = delegate ()
    {
      Debug.Log("ExitAdReceived");
    };
    // Cancelling the exit ad refills it so the next Escape press can show it again; ExitAdExit
    // instead quits the application.
    exitAd.ExitAdCanceled = delegate ()
    {
      Debug.Log("ExitAdCanceled");
      exitAd.Fill();
    };
    exitAd.ExitAdClicked = delegate ()
    {
      Debug.Log("ExitAdClicked");
    };
    exitAd.ExitAdDismissed = delegate ()
    {
      Debug.Log("ExitAdDismissed");
    };
    exitAd.ExitAdExit = delegate ()
    {
      Debug.Log("ExitAdExit");
      Application.Quit();
    };
    exitAd.ExitAdPresent = delegate ()
    {
      Debug.Log("ExitAdPresent");
    };
    exitAd.RigisterGameObject(this.gameObject);
    exitAd.Load();
  }
  

  /// <summary>
  /// Runs at most one queued action per frame, so several results arriving together take that many
  /// frames to apply.
  /// </summary>
  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape) && exitAdInit)
    {
      Debug.Log("GetKeyDown Escape");
      exitAd.Show();
    }
    Action action;
    if (actions != null && actions.TryDequeue(out action))
    {
      action();
      Debug.Log("====>>Queue:" + actions.Count);
    }
  }

  /// <summary>
  /// Expects a JSON object with callbackType, code and data fields; data must be a JSON string for
  /// the string casts to succeed. Unknown callback types fall through to default and are ignored.
  /// </summary>
  public void OnGameSdkCallback(string jsonstr) {
    Debug.LogError("OnGameSdkCallback========================================");
    JsonData jd = JsonMapper.ToObject(jsonstr);
    string callbackType = (string)jd["callbackType"];
    int code = (int)jd["code"];
    JsonData jdata = jd["data"];


    Debug.LogError("callbackType ==="+callbackType);

    switch (callbackType)
    {
      case BaiduConstants.CALLBACKTYPE_InitSDK:
        OnInitResult(code, (string)jdata);
        break;
      case BaiduConstants.CALLBACKTYPE_Login:
        OnLoginResult(code, (string)jdata);
        break;
      case BaiduConstants.CALLBACKTYPE_SwitchAccount:
        OnLogout(code, (string)jdata);
        break;
      case BaiduConstants.CALLBACKTYPE_Pay:
        OnPayCallback(code, (string)jdata);
        break;
      case BaiduConstants.CALLBACKTYPE_ExitSDK:
        OnExitSDK(code, (string)jdata);
        break;
      case BaiduConstants.CALLBACKTYPE_VIDEOSUCCESS:
        OnVideoSuccess(code, (string)jdata);
        break;
      default:
        break;
    }
  }

  private void OnInitResult(int code, string msg)
  {

  }

  private void OnLoginResult(int code, string msg)
  {
    Debug.LogError("OnLoginResult----------------------------code ="+code);
    if(code == BaiduStatusCode.GLOBAL_CODE_OK)
    {
      // The message must hold at least one '#': for example "abc#42" gives token "abc" and uid
      // "42", while a message without '#' makes str[1] throw.
      string[] str = msg.Split('#');
      string c_token = str[0];
      string c_uid = str[1];


      Debug.LogError("login succeeded: uid=================="+c_uid);

    }else
    {
    }
  }

  private void OnLogout(int code, string msg)
  {

    Debug.LogError("OnLogout--");
  }

  private void OnExitSDK(int code, string msg)
  {
  }

  //支付回调
  private void OnPayCallback(int code, string msg)
  {
    Debug.LogError("OnPayCallback----------------------------code ="+code+"msg=="+msg);
    if(code == BaiduStatusCode.GLOBAL_CODE_OK)
    {
      
    }
  }

  /// <summary>
  /// Matches substrings in this order, so a message containing both "Click" and "Failed" counts as
  /// a click. Click (2) and failure (1) restart the continue counter; "Complete" or an unmatched
  /// message leaves code 0 and does nothing further.
  /// </summary>
  public void InterstitialAdResult(string _msg){
		Debug.Log (_msg);
		int m_errorCode = 0;
		string s = string.Empty;
		if(_msg.Contains("Click")){
			m_errorCode = 2;
			s = "onComplete";
		}else if(_msg.Contains("Complete")){
			m_errorCode = 0;
			s = "onShow";
		}else if(_msg.Contains("Failed")){
			m_errorCode = 1;
			s = "onFailMsg"+_msg;
		}
    if(m_errorCode == 2 || m_errorCode == 1){
		   Window<FightFinishWnd>.Instance.ContinueCounter();
    }
	    
	}

	/// <summary>
	/// Turns a text result into a code and message for OnVideoSuccess: "Ready" gives (0,
	/// "onReady"), "Complete" gives (0, "onComplete") and "Failed" gives (1, "onFailMsg" plus the
	/// text). Unmatched text passes (0, empty string), which only clears the readiness flag.
	/// </summary>
	public void RewardAdResult(string _msg){
		Debug.Log (_msg);
		int m_errorCode = 0;
		string s = string.Empty;
		if(_msg.Contains("Ready")){
			m_errorCode = 0;
			s = "onReady";
		}else if(_msg.Contains("Complete")){
			m_errorCode = 0;
			s = "onComplete";
		}else if(_msg.Contains("Failed")){
			m_errorCode = 1;
			s = "onFailMsg"+_msg;
		}
    OnVideoSuccess(m_errorCode, s);
	}

  /// <summary>
  /// Clears readiness first, so only an "onReady" result with code 0 leaves the flag true. With
  /// code 0 and "onComplete", the window closes, the level continues and the next video is
  /// requested.
  /// </summary>
  private void OnVideoSuccess(int code, string msg)
  {
    
    Debug.LogError("OnVideoSuccess----------------------------code ="+code+"msg=="+msg);
    BaiduGameSDK.mVideoIsReady = false;
    if(code == BaiduStatusCode.GLOBAL_CODE_OK)
    {
      if (msg.Equals("onReady")){
        BaiduGameSDK.mVideoIsReady = true;
      }else if(msg.Equals("onComplete")){
        BaiduGameSDK.mVideoIsReady = false;
        if (Window<FightFinishWnd>.Exist){
           Window<FightFinishWnd>.Close();
           GameLevel.Instance.Continue();
        }
        BaiduGameSDK.getVideoView();
        
      }
    }
    else if (msg.Contains("onFailMsg")){
      //若是播放未成功
     
    }
  }

  /// <summary>
  /// Null checks cover a quit before Start created the ads; the exit ad is not disposed here.
  /// </summary>
  private void OnApplicationQuit(){
    Debug.Log("OnApplicationQuit");
		if(BaiduGameSDK.interstitialAd != null) {
			BaiduGameSDK.interstitialAd.Dispose ();
		}

		if(BaiduGameSDK.videoAd != null) {
			BaiduGameSDK.videoAd.Dispose ();
		}
  }
}
