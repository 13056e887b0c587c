/*
 * Static entry points for the ad units and for Android SDK calls. The interstitial and video
 * fields are assigned by BaiduCBMessage.Start, so the ad methods here need that to have run first.
 * The other calls go through callSdkApi, which invokes a named Java method on the current Unity
 * activity with the given arguments.
 */
using DAP;
using System;
using UnityEngine;

public class BaiduGameSDK : MonoBehaviour
{

  public static InterstitialAd interstitialAd;
  public static VideoAd videoAd;
	private const string unityplayer_str = "com.unity3d.player.UnityPlayer";
	/// <summary>
	/// The getter asks the video ad itself whether it is playable, so it needs videoAd to have been
	/// assigned.
	/// </summary>
	public static bool VideoIsReady{
		get{return videoAd.IsAdPlayable();}
		set{mVideoIsReady = value;}
	}
	public static bool mVideoIsReady = false;

	public static void displayNt(string nt_name,string nt_content,string nt_key,long nt_delay){
		UnityEngine.Debug.Log ("editor _displayNT");
		callSdkApi ("ShowNotification", nt_name, nt_content, nt_key, nt_delay);
	}

	/// <summary>
	/// 初始化SDK
	/// </summary>
	public static void initSDK()
	{
	}

	public static void login(){
		callSdkApi("SDK_doLogin");
	}

	/// <summary>
	/// 切换账号
	/// </summary>
	public static void switchAccount()
	{
		callSdkApi("SDK_switchAccount");
	}

	public static void createFloatWindow(){
		callSdkApi("SDK_CreateFloatWindow");
	}

	public static void exitSDK()
	{
		callSdkApi("SDK_exitSDK");
	}

	public static void SubmitGameInfoToSDK(string sceneId, string roleid, string roleName, string rolelv, string zoneid, string zonename, string balance, string vipLv,string familyName)
	{
		callSdkApi("SDK_SubmitGameInfoToSDK", sceneId, roleid, roleName, rolelv,zoneid,zonename,balance,vipLv,familyName);
	}

	public static void paySDK(string serverId,string playerName,string playerlv,string jueseid,string gameuserid,string amout,string cpinfo){
		callSdkApi("SDK_doPayment",serverId,playerName,playerlv,jueseid,gameuserid,amout,cpinfo);
	}

	/// <summary>
	/// 调用安卓原生接口
	/// </summary>
	/// <param name="apiName"></param>
	/// <param name="args"></param>
	static void callSdkApi(string apiName,params System.Object[] args){
		print ("Unity3D "+apiName + " calling...");
		// Gets the current Android activity through the UnityPlayer class; the using blocks
		// release both Java references after each call. It only works on Android, where this class
		// exists.
		using(AndroidJavaClass playerClass = new AndroidJavaClass(unityplayer_str)){
			using(AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")){
				// apiName must name a Java method on the activity whose parameters match the boxed
				// arguments in count and type.
				currentActivity.Call(apiName,args);
			}
		}
	}

	public static void showToast(string str){
		callSdkApi("showToast",str);
	}

	public static void getADBannerDown(){
    
	}


	/// <summary>
	/// PID：157686
	/// 插屏
	/// </summary>
	public static void getBlockView(){
    UnityEngine.Debug.Log("====>>loadInterstitialAd");
    interstitialAd.LoadAd();
  }
  

  /// <summary>
  /// 视频
  /// </summary>
  public static void getVideoView(){
    // Skips loading when an ad is already playable, so repeated calls do not request a second
    // video.
    if (!videoAd.IsAdPlayable())
    {
      mVideoIsReady = false;
      UnityEngine.Debug.Log("====>>loadRewardAd");
      videoAd.LoadAd();
    }
  }

	public static void showVideoView(){
    OutLog.LogError("====>>showVideoView");
    videoAd.PlayAdVideo();
	}
}
