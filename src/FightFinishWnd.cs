using UnityEngine;
using DG.Tweening;

public class FightFinishWnd : BaseWindow {
	private UIToggle mToggleSound;
	private UIButton mButtonRestart;
	private UILabel mLabelScore;
	private UILabel mLabelBestScore;
    private UIButton mButtonContinue;
    private UISlider mSlider;

	void Awake ()
	{
        mToggleSound  = transform.GetComponent<UIToggle>("AnchorTopLeft/ToggleSound");
    	mButtonRestart = transform.GetComponent<UIButton>("AnchorCenter/ButtonStart");
    	mLabelScore = transform.GetComponent<UILabel>("AnchorCenter/SpriteLine/LabelScore");
    	mLabelBestScore = transform.GetComponent<UILabel>("AnchorCenter/SpriteLine/LabelBestScore");
        mButtonContinue = transform.GetComponent<UIButton>("AnchorCenter/ButtonContinue");
        mSlider = transform.GetComponent<UISlider>("AnchorCenter/ButtonContinue/Background");
    }
    
    void Start()
    {
        Debug.Log ("GameLevel Init 0");
        Init();
    }

    void Init ()
    {
        Debug.Log ("GameLevel Init 1");
        mToggleSound.value = NGUITools.soundVolume > 0;
        int currentScore = GameLevel.Instance.mClearLineCount;
        int record = PlayerPrefs.GetInt("BestScore", 0);
        if (currentScore > record)
        {
            PlayerPrefs.SetInt("BestScore", currentScore);
            record = currentScore;
        }

        mLabelScore.text = "" + currentScore;
        mLabelBestScore.text = Localization.Get("ui_highscore")+record;
        Debug.Log ("GameLevel.Instance.mHadContinue="+GameLevel.Instance.mHadContinue); 
        Debug.Log ("PlayCount:"+GameLevel.Instance.mTotalPlayCount); 
        NGUITools.SetActive (mButtonRestart.gameObject, false);
        NGUITools.SetActive (mButtonContinue.gameObject, false);
        CheckInterstitialAd ();

    }

    void CheckInterstitialAd()
    {
        bool result = GameLevel.Instance.mTotalPlayCount % 2 == 1 ;
        Debug.Log ("====>>CheckInterstitialAd:"+result);
        if (result)
            BaiduGameSDK.getBlockView ();
        else 
            CheckRewardAd ();
    }

    void CheckRewardAd()
    {
        bool result = (!GameLevel.Instance.mHadContinue && GameLevel.Instance.mClearLineCount>10 && BaiduGameSDK.VideoIsReady);
        Debug.Log ("====>>CheckRewardAd:" + BaiduGameSDK.VideoIsReady +" - "+result); 
        if(!BaiduGameSDK.VideoIsReady)
            BaiduGameSDK.getVideoView();
        if (result)
        {
            NGUITools.SetActive(mButtonRestart.gameObject, false); 
            NGUITools.SetActive(mButtonContinue.gameObject, true);
            Debug.Log("GameLevel Continue");
            ContinueCounter();
        } 
        else 
        { 
            NGUITools.SetActive (mButtonRestart.gameObject, true); 
            NGUITools.SetActive (mButtonContinue.gameObject, false);
            Debug.Log("GameLevel Restart");
        }
    }

    public void InterstitialAdEnd()
    {
        CheckRewardAd ();
    }

    public void ContinueCounter()
    {
        DOVirtual.Float (1f, 0f, 5, (float value) => {
            mSlider.value = value;
        }).OnComplete (() => {
            NGUITools.SetActive(mButtonRestart.gameObject, true); 
            NGUITools.SetActive (mButtonContinue.gameObject, false);
        }).SetEase (Ease.Linear).SetId("continue");
    }
    void OnClickButtonContinue(GameObject sender)
    {
        if(!BaiduGameSDK.VideoIsReady)
        {
            BaiduGameSDK.getVideoView();
        
            Window<FightFinishWnd>.Close ();
            GameLevel.Instance.Continue();
            Debug.Log("====>>Continue Fail");
        } 
        else 
        {
            Debug.Log("====>>Continue Success");
            BaiduGameSDK.showVideoView();
        }
        
    }

    void OnClickButtonReStart(GameObject sender)
    {
        Debug.Log ("OnClickButtonReStart");
        Window<FightFinishWnd>.Close ();
        GameLevel.Instance.reStart ();
    }

    void OnClickToggleSound(GameObject sender)
    {
        Debug.Log ("mToggleSound.value="+mToggleSound.value);
        if(mToggleSound.value) {
            NGUITools.soundVolume = 1;
        } else {
            NGUITools.soundVolume = 0;
        }
    }

    #if !UNITY_WEBPLAYER
    void OnClickButtonShare(GameObject sender)
    {
        MainScript.Instance.startShare();
    }
    #endif
}
