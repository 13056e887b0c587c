/*
 * Loading screen that sets its bottom tip to the localized loading text once it starts.
 */
using UnityEngine;

public class LoadingWnd : BaseWindow
{
    private UILabel mLabelTip;

    void Awake()
    {
        mLabelTip = transform.GetComponent<UILabel>("AnchorBottom/LabelTip");
    }

    void Start()
    {
        ShowTip();
    }

    void ShowTip()
    {
		mLabelTip.text = Localization.Get("ui_loading");
    }
}
