/*
 * Formatting helpers for UI text: quality color codes, level names with mode tags, and millisecond
 * times.
 */
using UnityEngine;

/**
 * @brief UI帮助类
 */
public static class UIHelper
{
    // 获取品质颜色
    public static string GetQualityColor(int quality)
    {
        // Six-digit hex strings with no leading '#'; qualities outside the four listed give
        // FFFFFF.
        switch ((EItemQuality)quality)
        {
            case EItemQuality.GREEN: return "00FF00";
            case EItemQuality.BLUE: return "1E90FF";
            case EItemQuality.PURPLE: return "FF00FF";
            case EItemQuality.ORANGE: return "FFC125";
            default: return "FFFFFF";
        }
    }
	
	//获取关卡名称
    public static string GetLevelSetupName(LevelSetup levelSetup)
    {
		// A tag is added for each of Reverse and Night above zero, in that order, before the name.
		return string.Format("{0}{1}{2}", levelSetup.Reverse > 0 ? "[反向]" : string.Empty, levelSetup.Night > 0 ? "[黑夜]" : string.Empty, levelSetup.Name);	
    }

    // 获取时间显示 time以ms为单位
    public static string GetTime(int time)
    {
        // Example: 3723456 ms gives 3723 s, hour 1, min 2, sec 3 and mSec 456, shown as
        // 01:02:03.456.
        int totalSec = time / 1000;
        int hour = totalSec / (60 * 60);
        int min = (totalSec - hour * 60 * 60) / 60;
        int sec = (totalSec - hour * 60 * 60 - min * 60);
        int mSec = time % 1000;
        return string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", hour, min, sec, mSec);
    }
}
