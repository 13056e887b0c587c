/*
 * In-fight overlay that shows a random praise word with its tweens replayed, and hides the bottom
 * hint at the first key or mouse press.
 */
using UnityEngine;

public class FightMainWnd : BaseWindow
{
    private UILabel label;
    private Transform tip;
    string[] tips = { "漂亮！", "厉害！", "完美！", "酷！" };

    void Awake()
    {
        // The built-in defaults are replaced here, so these localization keys decide what is
        // shown.
        tips[0] = Localization.Get("ui_good");
        tips[1] = Localization.Get("ui_great");
        tips[2] = Localization.Get("ui_perfect");
        tips[3] = Localization.Get("ui_cool");
        label = transform.GetComponent<UILabel>("AnchorCenter/Label");
        tip = transform.Find("AnchorBottom/tip");
        NGUITools.SetActive(label.gameObject, false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown)
        {
            NGUITools.SetActive(tip.gameObject, false);
        }
    }

    public void setName(string name)
    {
        label.text = name;
    }

    public void PlayAnim()
    {
        // The integer Range excludes its maximum, so each of the four entries can be picked.
        setName(tips[Random.Range(0, tips.Length)]);
        NGUITools.SetActive(label.gameObject, true);
        UITweener[] _tweens = label.GetComponents<UITweener>();
        foreach (UITweener t in _tweens)
        {
            // Resetting first lets the animation replay from its start even while an earlier run
            // is still going.
            t.ResetToBeginning();
            t.PlayForward();
        }
    }
}
