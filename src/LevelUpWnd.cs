/*
 * Level-up popup that looks up the reward for the player's current account level and shows it with
 * the player's name, icon, experience bar and level range.
 */
using UnityEngine;

public class LevelUpWnd : BaseWindow
{
    private UILabel mLabelGold;
    private UILabel mLabelGem;
    private UILabel mLabelName;
    private UILabel mLabelFirstLevel;
    private UILabel mLabelLastLevel;
    private UISprite mSpriteIcon;
    private UISlider mSliderExp;

    
    void Awake()
    {
        mLabelGold = transform.GetComponent<UILabel>("AnchorCenter/LabelGold");
        mLabelGem = transform.GetComponent<UILabel>("AnchorCenter/LabelGem");
        mLabelName = transform.GetComponent<UILabel>("AnchorCenter/LabelName");
        mLabelFirstLevel = transform.GetComponent<UILabel>("AnchorCenter/LabelFirstLevel");
        mLabelLastLevel = transform.GetComponent<UILabel>("AnchorCenter/LabelLastLevel");
        mSpriteIcon = transform.GetComponent<UISprite>("AnchorCenter/SpriteIcon");
        mSliderExp = transform.GetComponent<UISlider>("AnchorCenter/SliderExp");
    }

    void Start()
    {
        Init();
    }


    void Init()
    {
        // Two lookups: the account row for the current level gives a ClearReward id, which selects
        // the reward row whose gold and gem are shown.
        var rewardBase = RewardBaseManager.Instance.GetItem(AccountAttribManager.Instance.GetItem(PlayerDataManager.Instance.UserAttrib.AccountLevel).ClearReward);
        mLabelGold.text = string.Format("+{0}", rewardBase.Gold);
        mLabelGem.text = string.Format("+{0}", rewardBase.Gem);

        mLabelName.text = PlayerDataManager.Instance.UserAttrib.Name;
        mSpriteIcon.spriteName = PlayerDataManager.Instance.UserAttrib.Icon;

        var accountAttribBase = AccountAttribManager.Instance.GetItem(PlayerDataManager.Instance.Data.UserAttrib.AccountLevel);
        var accountAttribBaseNext = AccountAttribManager.Instance.GetItem(PlayerDataManager.Instance.Data.UserAttrib.AccountLevel + 1);
        // Fraction of the current level's experience requirement; for example 30 exp against a
        // requirement of 120 gives 0.25.
        mSliderExp.value = (float)PlayerDataManager.Instance.UserAttrib.Exp / (accountAttribBase == null ? 0 : (float)accountAttribBase.Exp);

        mLabelFirstLevel.text = string.Format("Lv.{0}", PlayerDataManager.Instance.UserAttrib.AccountLevel);
        // The right label shows the next level's ID, or Max when no row exists for the current
        // level plus one.
        mLabelLastLevel.text = string.Format("Lv.{0}", accountAttribBaseNext != null ? accountAttribBaseNext.ID.ToString() : "Max");
    }

    void OnClickButtonClose(GameObject sender)
    {
        Window<LevelUpWnd>.Close();
    }
}
