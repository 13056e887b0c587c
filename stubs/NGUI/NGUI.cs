// Stand-in for the NGUI widget library: the widgets' values, clicks, grids, tweens and the
// typewriter, as far as the game's windows call them. Nothing is drawn.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;

    internal override string Show() { return "\"" + text + "\""; }
}

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;

    internal override string Show() { return spriteName; }
}

public class UISlider : MonoBehaviour
{
    public float value;

    internal override string Show() { return value.ToString("0.00", CultureInfo.InvariantCulture); }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIButton : MonoBehaviour
{
}

/// <summary>
/// A toggle flips on click; toggles that share a non-zero group are exclusive, and a click on the
/// one that is on leaves it on.
/// </summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> grouped = new List<UIToggle>();
    public int group;
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (!value || group == 0) return;
            grouped.RemoveAll(t => t == null);
            foreach (var other in grouped.ToArray()) if (other != this && other.group == group) other.mValue = false;
        }
    }

    void Awake() { if (group != 0) grouped.Add(this); }

    void OnClick() { value = group != 0 || !mValue; }

    internal override string Show() { return mValue.ToString(); }
}

/// <summary>
/// On click, sends functionName upwards with the clicked object as the argument.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
    public string functionName;

    void OnClick()
    {
        if (!string.IsNullOrEmpty(functionName)) SendMessageUpwards(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// Stacks the active children downwards, cellHeight apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 40f;

    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        }
    }
}

/// <summary>
/// Runs its factor from 0 to 1 over duration seconds of real time once played forward.
/// </summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float factor;
    bool playing;

    public void ResetToBeginning() { factor = 0f; }
    public void PlayForward() { playing = true; }

    void Update()
    {
        if (!playing) return;
        factor = duration > 0f ? System.Math.Min(1f, factor + Time.unscaledDeltaTime / duration) : 1f;
        if (factor >= 1f) playing = false;
    }

    internal override string Show() { return factor.ToString("0.00", CultureInfo.InvariantCulture); }
}

/// <summary>
/// Reveals its label's text charsPerSecond at a time, in real time, so it runs while the game is
/// paused through Time.timeScale.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    UILabel mLabel;
    string mFullText = string.Empty;
    float mShown;
    bool mActive;

    public bool isActive { get { return mActive; } }

    public void ResetToBeginning()
    {
        mLabel = GetComponent<UILabel>();
        mFullText = mLabel.text;
        mShown = 0f;
        mLabel.text = string.Empty;
        mActive = true;
    }

    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        mLabel.text = mFullText;
    }

    void Update()
    {
        if (!mActive) return;
        mShown += charsPerSecond * Time.unscaledDeltaTime;
        if (mShown >= mFullText.Length) Finish();
        else mLabel.text = mFullText.Substring(0, (int)mShown);
    }
}

/// <summary>
/// Keeps this object at its target's position.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target != null) transform.position = target.position;
    }
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab, parent.transform);
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>
    /// Takes the object out of its parent at once; the engine destroys it at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    /// <summary>
    /// No sound here: prints the clip's name, unless the sound is off.
    /// </summary>
    public static void PlaySound(AudioClip clip)
    {
        if (clip != null && soundVolume > 0.01f) System.Console.WriteLine("NGUITools.PlaySound: " + clip.name);
    }
}

/// <summary>
/// Texts from Resources/Localization.csv (KEY,English,Chinese); a missing key gives the key.
/// </summary>
public static class Localization
{
    static Dictionary<string, string[]> mTexts;
    static string[] mLanguages;
    public static string language = "English";

    public static string Get(string key)
    {
        if (mTexts == null) Load();
        int column = System.Array.IndexOf(mLanguages, language);
        if (key != null && column > 0 && mTexts.TryGetValue(key, out string[] row) && column < row.Length) return row[column];
        return key;
    }

    static void Load()
    {
        mTexts = new Dictionary<string, string[]>();
        mLanguages = new string[0];
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
        mLanguages = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            if (row[0].Length > 0) mTexts[row[0]] = row;
        }
    }
}
