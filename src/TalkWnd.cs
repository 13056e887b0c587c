/*
 * Dialogue box that steps through a talk record line by line with a typewriter effect, pausing
 * game time while enabled. After the last line it reports the quest as completed and closes once
 * the request succeeds.
 */
using UnityEngine;

public class TalkWnd : BaseWindow
{
    private UILabel mName;
    private UILabel mText;
    private UISprite mSpriteIcon;
    private TypewriterEffect mEffect;
    private TalkBase mTalkBase;
    private int mIndex;

    public void Bind(TalkBase talkBase)
    {
        mTalkBase = talkBase;
        Effect();
    }

    void Awake()
    {
        //获取组件
        mName = transform.GetComponent<UILabel>("AnchorBottomLeft/LabelName");
        mText = transform.GetComponent<UILabel>("AnchorBottomLeft/LabelText");
        mSpriteIcon = transform.GetComponent<UISprite>("AnchorBottomLeft/SpriteIcon");
        mEffect = mText.GetComponent<TypewriterEffect>();
    }

    void OnEnable()
    {
        Time.timeScale = 0;
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    void OnClickButtonNext()
    {
        // A click during typing only completes the current line; the next click advances.
        if (mEffect.isActive)
        {
            mEffect.Finish();
            return;
        }
        Effect();
    }

    void Effect()
    {
        //对话结束
        if (mIndex >= mTalkBase.Text.Length)
        {
            GlobalScript.ShowLoadingStart();
            PlayerDataManager.Instance.Register(EOpCode.RequestComplteQuestCmd, new RequestComplteQuestCmd(mTalkBase.QuestID), err =>
            {
                GlobalScript.ShowLoadingEnd();
                if (!string.IsNullOrEmpty(err))
                {
                    Window<ErrorWnd>.Open().SetMessage(err);
                    return;
                }
                Window<TalkWnd>.Close();
            });
            return;
        }
        //连续对话
        if (mTalkBase.Name[mIndex] != "0")
        {
            mName.text = mTalkBase.Name[mIndex];
        }
        else
        {
            mName.text = PlayerDataManager.Instance.UserAttrib.Name;
        }

        mText.text = mTalkBase.Text[mIndex];

        if (mTalkBase.Icon[mIndex] != "0")
        {
            mSpriteIcon.spriteName = mTalkBase.Icon[mIndex];
        }
        else
        {
            mSpriteIcon.spriteName = PlayerDataManager.Instance.UserAttrib.Icon;
        }
        mEffect.ResetToBeginning();
        mIndex++;
    }
}
