/*
 * Dialog with a title, a localized body and confirm and cancel buttons. The SetMessage overloads
 * fill the labels; those that take a style, or take neither a style nor format arguments, also set
 * which buttons show. Either button runs its optional handler and then closes the window through
 * Window<MessageWnd>.
 */
using UnityEngine;

public class MessageWnd : BaseWindow
{
    public delegate void OnClickConfirmHandler();
    public delegate void OnClickCancleHandler();

    public OnClickConfirmHandler ConfirmHandler;
    public OnClickCancleHandler CancleHandler;

    private UILabel mLabelTitle;
    private UILabel mLabelContent;
    private Transform mButtonConfirm;
    private Transform mButtonCancel;

    void Awake()
    {
        mLabelTitle = transform.GetComponent<UILabel>("AnchorCenter/LabelTitle");
        mLabelContent = transform.GetComponent<UILabel>("AnchorCenter/LabelContent");
        mButtonConfirm = transform.Find("AnchorCenter/ItemGrid/ButtonConfirm");
        mButtonCancel = transform.Find("AnchorCenter/ItemGrid/ButtonCancel");
    }

    public void SetMessage(string content)
    {
		mLabelContent.text = Localization.Get(content);
        SetWindowStyle(EMessageStyle.OK_CANCEL);
    }
	
    /// <summary>
    /// With two string arguments this overload is chosen over the params one, so the second string
    /// is the content key, not a format argument.
    /// </summary>
    public void SetMessage(string title, string content)
    {
		mLabelTitle.text = Localization.Get(title);
		mLabelContent.text = Localization.Get(content);
        SetWindowStyle(EMessageStyle.OK_CANCEL);
    }

    public void SetMessage(string content, EMessageStyle style)
    {
		mLabelContent.text = Localization.Get(content);
        SetWindowStyle(style);
    }
    public void SetMessage(string title, string content, EMessageStyle style)
    {
		mLabelTitle.text = Localization.Get(title);
		mLabelContent.text = Localization.Get(content);
        SetWindowStyle(style);
    }

    /// <summary>
    /// This overload and the next leave the buttons as they were, because they do not call
    /// SetWindowStyle.
    /// </summary>
    public void SetMessage(string content, params object[] args)
    {
		mLabelContent.text = string.Format(Localization.Get(content), args);
    }

    public void SetMessage(string title, string content, params object[] args)
    {
		mLabelTitle.text = Localization.Get(title);
		mLabelContent.text = string.Format(Localization.Get(content), args);
    }

    public void SetMessage(string content, EMessageStyle style, params object[] args)
    {
		mLabelContent.text = string.Format(Localization.Get(content), args);
        SetWindowStyle(style);
    }
    public void SetMessage(string title, string content, EMessageStyle style, params object[] args)
    {
		mLabelTitle.text = Localization.Get(title);
		mLabelContent.text = string.Format(Localization.Get(content), args);
        SetWindowStyle(style);
    }

    /// <summary>
    /// OK only hides cancel and CANCLE only hides confirm; neither turns the other button back on,
    /// so only OK_CANCEL shows both.
    /// </summary>
    private void SetWindowStyle(EMessageStyle style)
    {
        switch (style)
        {
            case EMessageStyle.OK_CANCEL:
                NGUITools.SetActive(mButtonConfirm.gameObject, true);
                NGUITools.SetActive(mButtonCancel.gameObject, true);
                break;
            case EMessageStyle.OK:
                NGUITools.SetActive(mButtonCancel.gameObject, false);
                break;
            case EMessageStyle.CANCLE:
                NGUITools.SetActive(mButtonConfirm.gameObject, false);
                break;
        }
    }

    /// <summary>
    /// The handler runs before the close, so it can still reach the window through
    /// Window&lt;MessageWnd&gt;.Instance.
    /// </summary>
    public void OnClickButtonConfirm()
    {
        if (ConfirmHandler != null)
        {
            ConfirmHandler();
        }
        Window<MessageWnd>.Close();
    }

    public void OnClickButtonCancle()
    {
        if (CancleHandler != null)
        {
            CancleHandler();
        }
        Window<MessageWnd>.Close();
    }
}
