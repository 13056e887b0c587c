using UnityEngine;

/// <summary>
/// The box that follows the player's cube: the cleared-row count and the combo bar.
/// </summary>
public class UnitComboBox : MonoBehaviour
{
    private UILabel mLabelNum;
    private UISlider mSlider;

    void Awake()
    {
        mLabelNum = GetComponentInChildren<UILabel>();
        mSlider = GetComponentInChildren<UISlider>();
    }

    public void setNum(int num)
    {
        mLabelNum.text = num.ToString();
    }

    public void setSlider(float value)
    {
        mSlider.value = value;
    }
}
