/*
 * Checks start-up: the first start creates a profile with default gold, role and one equipped item
 * and reaches the main window, a restart reloads that profile with its changes, and the device UI
 * culture picks the loading text's language.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartCreatesAProfileAndTheSecondLoadsIt()
    {
        Game.ToMainWindow();
        var user = PlayerDataManager.Instance.UserAttrib;
        Assert.Equal(2000, user.Gold);
        Assert.Equal(1000, user.Role);
        Assert.Single(PlayerDataManager.Instance.BackPack.FindEquipItems());
        Assert.Contains("加载场景: Game", Game.Output);
        Assert.Contains("InGameMainWnd(Clone)", Game.Show());
        Assert.Contains("ToggleSound (0.0, 0.0, 0.0) [UIToggle: True]", Game.Show());
        string id = user.ID;

        user.Gold = 1234;
        // The change-info request sets the name to Zed; the restart below must load both it and
        // the gold of 1234.
        PlayerDataManager.Instance.Register(EOpCode.RequestChangeUserInfoCmd, new RequestChangeUserInfoCmd("Zed", "icon"), err => { });
        Game.Start(false);
        Game.Run("frames 3");
        Assert.Equal(id, PlayerDataManager.Instance.UserAttrib.ID);
        Assert.Equal(1234, PlayerDataManager.Instance.UserAttrib.Gold);
        Assert.Equal("Zed", PlayerDataManager.Instance.UserAttrib.Name);
        Assert.DoesNotContain("Exception", Game.Output);
    }

    /// <summary>A Chinese device gets the Chinese texts; any other keeps English.</summary>
    [Fact]
    public void AChineseDeviceGetsChineseTexts()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Game.Start();
            Game.Run("frames 2");
            Assert.Contains("LabelTip (0.0, 0.0, 0.0) [UILabel: \"加载中...\"]", Game.Show());
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Game.Start();
            Game.Run("frames 2");
            Assert.Contains("LabelTip (0.0, 0.0, 0.0) [UILabel: \"Loading...\"]", Game.Show());
        }
        finally
        {
            // Restores the culture so later tests keep the one they started with.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
