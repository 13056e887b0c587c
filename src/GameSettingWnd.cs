/*
 * Lets the player pick one of two gesture types, stored under GameSettingGesture in PlayerPrefs as
 * 0 or 1. Each click saves the choice and reapplies it to the toggles, which happens only after
 * the current frame ends.
 */
using UnityEngine;
using System.Collections;

public class GameSettingWnd : BaseWindow
{
    private UIToggle mToggleTypeI;
    private UIToggle mToggleTypeII;

    void Awake()
    {

        mToggleTypeI = transform.GetComponent<UIToggle>("AnchorCenter/ToggleTypeI");
        mToggleTypeII = transform.GetComponent<UIToggle>("AnchorCenter/ToggleTypeII");
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        StartCoroutine(FunctionWait());
    }

    IEnumerator FunctionWait()
    {
        yield return new WaitForEndOfFrame();
        // Any stored value other than 0 or 1 leaves both toggles as they are.
        switch (PlayerPrefs.GetInt("GameSettingGesture", 0))
        {
            case 0:
                mToggleTypeI.value = true;
                break;
            case 1:
                mToggleTypeII.value = true;
                break;
        }
    }

    void OnClickToggleTypeI(GameObject sender)
    {
        PlayerPrefs.SetInt("GameSettingGesture", 0);
        Init();
    }

    void OnClickToggleTypeII(GameObject sender)
    {
        PlayerPrefs.SetInt("GameSettingGesture", 1);
        Init();
    }

    void OnClickButtonClose(GameObject sender)
    {
        Window<GameSettingWnd>.Close();
    }
}
