/*
 * Reward popup that lists a reward's gold and experience as rows cloned from a hidden template
 * under the grid, then lays the grid out.
 */
using UnityEngine;

public class RewardWnd : BaseWindow
{
    private UILabel mLabelName;
    private UIGrid mItemGrid;
    private Transform mItemControl;

    public void BindRewardBase(RewardBase rewardBase)
    {
        mLabelName.text = rewardBase.RewardName;
        if (rewardBase.Gold > 0)
        {
            // A row is added only for a positive amount, and each call adds rows, so binding twice
            // lists them twice.
            var itemControlGameObject = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
            // The clone copies the inactive template, so it must be switched on to appear.
            NGUITools.SetActive(itemControlGameObject.gameObject, true);
            var label = itemControlGameObject.GetComponent<UILabel>();
            label.text = string.Format("金币: {0}", rewardBase.Gold);
        }
        if (rewardBase.Exp > 0)
        {
            var itemControlGameObject = NGUITools.AddChild(mItemGrid.gameObject, mItemControl.gameObject);
            NGUITools.SetActive(itemControlGameObject.gameObject, true);
            var label = itemControlGameObject.GetComponent<UILabel>();
            label.text = string.Format("经验: {0}", rewardBase.Exp);
        }

        mItemGrid.Reposition();
    }

    void Awake()
    {
        mLabelName = transform.GetComponent<UILabel>("AnchorCenter/LabelName");
        mItemGrid = transform.GetComponent<UIGrid>("AnchorCenter/ItemGrid");
        mItemControl = transform.Find("AnchorCenter/ItemGrid/ItemControl");
        // The template stays hidden and serves only as the source for cloned rows.
        NGUITools.SetActive(mItemControl.gameObject, false);
    }

    void OnClickButtonClose(GameObject sender)
    {
        Window<RewardWnd>.Close();
    }
}
