/*
 * Persistent scene-wide script that sets the language, registers the in-game request handler at
 * startup and schedules a notification. It also plays fading background music and shares a
 * screenshot with the current score. Sharing starts at startShare, which runs the
 * CaptureScreenshot coroutine; its callback builds the share content, and ShareResultHandler
 * reports the outcome as a toast.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.IO;
using System;
using cn.sharesdk.unity3d;

public class MainScript : MonoBehaviour
{
    public static MainScript Instance { private set; get; }

    AudioSource mAudioSource;

    private ShareSDK ssdk;

    void Awake()
    {
        Instance = this;
        // Kept across scene loads so Instance stays valid for every level.
        DontDestroyOnLoad(this);
        Localization.language = "English";
        Debug.LogWarning(Application.isPlaying);

        mAudioSource = GetComponent<AudioSource>();

        ssdk = GetComponent<ShareSDK>();
    }

	void Start ()
	{
		Debug.Log ("MainScript Start()");

        LanguageHelper.Init();

        GlobalScript.ShowLoadingStart();

        // When the request completes, the loading screen closes. A non-empty error opens an error
        // window; otherwise the in-game scene loads.
        Singleton<PlayerDataManager>.Instance.Register(EOpCode.RequestInGameCmd, new RequestInGameCmd(), delegate(string err)
        {
			GlobalScript.ShowLoadingEnd();
			if (!string.IsNullOrEmpty(err))
			{
				Window<ErrorWnd>.Open().SetMessage(err);
			}
			else
			{
                LoadingHelper.LoadScene((int)EFixedSceneID.INGAME);
			}
		});

		Debug.Log ("MainScript Start() 111");

        // 22*60*60 gives 79200, passed as the notification delay.
        long notificationDelay = 22 * 60 * 60;

        BaiduGameSDK.displayNt("疯狂消方块", "最记录等待您的刷新", "1", notificationDelay); 
        
		Debug.Log ("MainScript Start() 2222");
		Debug.Log ("MainScript Start() 3333");
    }

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
		}
	}

	// 播放背景音乐
	public void PlayBackgroundMusic(string clipName)
	{
		if (!string.IsNullOrEmpty (clipName)) 
		{
			if(mAudioSource != null)
			{
				var clip = Resources.Load<AudioClip>(clipName);
				 
				if( clip != null )
				{
					mAudioSource.clip = clip;
					// Volume starts at 0, and DOTween raises it to 0.35 over 2 seconds.
					mAudioSource.volume = 0;
					mAudioSource.Play();
					DOVirtual.Float(0, 0.35f, 2, delegate(float value)
					{
						mAudioSource.volume = value;
					});
				}
			}
		}
	}

    public delegate void OnResponse(string error);

    public static IEnumerator CaptureScreenshot(string path, Action<bool, string> callback)
    {
        // The capture call gets the path relative to the persistent data folder, while the
        // existence check uses the full path.
        string newPath = path.Replace(Application.persistentDataPath + "/", string.Empty);

        Application.CaptureScreenshot(newPath);

        float tm = Time.time;
        bool fileExist = false;
        // Polls each frame until the file appears or about one second passes. On timeout the
        // callback gets false and a fixed error text instead of the path.
        yield return new WaitUntil(() =>
        {
            fileExist = File.Exists(path);
            return fileExist || (Time.time - tm > 1f); //等截屏文件创建，或者1s超时
        });

        string cbParam = path;
        if (!fileExist)
        {
            cbParam = "截屏出错！";
        }

        if (callback != null)
        {
            callback(fileExist, cbParam);
        }
    }
		
	public void startShare()
	{
        StartCoroutine(CaptureScreenshot(Application.persistentDataPath + "/share.png", callbackShareScreenshot));
    }

    public void callbackShareScreenshot(bool sucess, string path)
    {
        BaiduGameSDK.showToast("callbackShareScreenshot="+sucess + " " + path);

        if (sucess)
        {
            cn.sharesdk.unity3d.ShareContent content = new cn.sharesdk.unity3d.ShareContent ();
            // The message embeds the current clear count from GameLevel as the score.
            content.SetText("我在疯狂碎粉方块中获得了" + GameLevel.Instance.mClearLineCount + "分，赶紧来挑战我吧!!");

            content.SetImagePath(path); 
            content.SetTitle("疯狂碎粉方块");
            content.SetTitleUrl("http://game.example/share.html"); 
            content.SetSite("疯狂碎粉方块");
            content.SetSiteUrl("http://game.example/share.html");
            content.SetUrl("http://game.example/share.html");

            content.SetShareType (4);

            // Set before showing the platform list so the result of this share reaches
            // ShareResultHandler.
            ssdk.shareHandler = ShareResultHandler;

            ssdk.ShowPlatformList(null, content, 100, 100);
        }
    }


	/// <summary>
	/// Only reports the result. Success logs it as JSON, failure shows the returned stack and
	/// message, and cancel shows a short toast; other states do nothing.
	/// </summary>
	private void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		if (state == ResponseState.Success) 
		{
			print("share result :");
			print (MiniJSON.jsonEncode(result));
            BaiduGameSDK.showToast("ResponseState.Success");
		} 
		else if (state == ResponseState.Fail) 
		{
			print ("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
            BaiduGameSDK.showToast("ResponseState.Fail fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
		}
		else if (state == ResponseState.Cancel) 
		{
			print ("cancel !");
            BaiduGameSDK.showToast("ResponseState.Cancel");
		} 
	}
}
