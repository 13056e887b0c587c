/*
 * Start screen that keeps the sound toggle in step with the global NGUI volume and, on start,
 * swaps itself for the fight overlay and starts the level.
 */
using UnityEngine;

public class InGameMainWnd : BaseWindow {
	private UIToggle mToggleSound;

    public override void OnWindowReopen()
    {
    	base.OnWindowReopen();
    	Init();
    }

	void Awake()
    {
    	mToggleSound  = transform.GetComponent<UIToggle>("AnchorTopLeft/ToggleSound");
    	// Volume is forced back to full each time this window is created, whatever was set before.
    	NGUITools.soundVolume = 1;
    }
    
    void Start()
    {
    	Init();
    }

    void Init ()
    {
        mToggleSound.value = NGUITools.soundVolume > 0;
	}

	void Update () {
	}

    void OnClickButtonStart(GameObject sender)
    {
        Window<InGameMainWnd>.Close();
        Window<FightMainWnd>.Open();
        GameLevel.Instance.start ();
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
}
