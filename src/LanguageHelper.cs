using UnityEngine;

/// <summary>
/// Chooses the localization language from the device's; anything but Chinese keeps the current one.
/// </summary>
public static class LanguageHelper
{
    public static void Init()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                Localization.language = "Chinese";
                break;
        }
    }
}
