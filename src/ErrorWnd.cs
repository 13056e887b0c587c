/*
 * Shows a localized error text and, on confirm, runs the optional handler before closing the
 * window.
 */
using UnityEngine;

public class ErrorWnd : BaseWindow
{
    public delegate void OnClickConfirmHandler();
    public OnClickConfirmHandler ConfirmHandler;

    private UILabel mLabelContent;

    void Awake()
    {
        mLabelContent = transform.GetComponent<UILabel>("AnchorCenter/LabelContent");
    }

    public void SetMessage(string content)
    {
		mLabelContent.text = Localization.Get(content);
    }

    public void SetMessage(string content, params object[] args)
    {
		// The key is localized first and then used as the format string, so the placeholders
		// belong in the localized text.
		mLabelContent.text = string.Format(Localization.Get(content), args);
    }

    public void OnClickButtonConfirm()
    {
        if (ConfirmHandler != null)
        {
            ConfirmHandler();
        }
        Window<ErrorWnd>.Close();
    }
}
