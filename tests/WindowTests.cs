using System.Linq;
using UnityEngine;
using Xunit;

public class WindowTests
{
    /// <summary>
    /// Row builds the exact text Game.Show prints for one node: its name, a zero position, then the
    /// widget type and shown value in brackets. For example, Row("LabelGem", "UILabel", "\"+20\"")
    /// gives LabelGem (0.0, 0.0, 0.0) [UILabel: "+20"]. A node placed away from the origin will not
    /// match.
    /// </summary>
    static string Row(string name, string widget, string value)
    {
        return name + " (0.0, 0.0, 0.0) [" + widget + ": " + value + "]";
    }

    /// <summary>
    /// Request registers the command with PlayerDataManager and asserts that whatever error its
    /// callback receives is the empty string, so any reported error fails the test at that call.
    /// </summary>
    static void Request(EOpCode code, RequestCmd request)
    {
        PlayerDataManager.Instance.Register(code, request, err => Assert.Equal(string.Empty, err));
    }

    /// <summary>A stage clear reward that crosses level 1 opens LevelUpWnd with the new level's reward and progress; ButtonClose closes it; the top level shows Max.</summary>
    [Fact]
    public void LevelUpWindowShowsTheNewLevelAndCloses()
    {
        Game.ToMainWindow();
        Request(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 0));
        Request(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0));
        // The window already exists right after the clear reward request, before any frame runs;
        // its labels are checked only after one frame.
        Assert.True(Window<LevelUpWnd>.Exist);
        Game.Run("frames 1");
        var user = PlayerDataManager.Instance.UserAttrib;
        string show = Game.Show();
        Assert.Contains(Row("LabelGold", "UILabel", "\"+200\""), show);
        Assert.Contains(Row("LabelGem", "UILabel", "\"+20\""), show);
        Assert.Contains(Row("LabelName", "UILabel", "\"" + user.Name + "\""), show);
        Assert.Contains(Row("SpriteIcon", "UISprite", "10男"), show);
        Assert.Contains(Row("LabelFirstLevel", "UILabel", "\"Lv.2\""), show);
        Assert.Contains(Row("LabelLastLevel", "UILabel", "\"Lv.3\""), show);
        Assert.Contains(Row("SliderExp", "UISlider", "0.25"), show);

        Game.Run("click AnchorCenter/ButtonClose", "frames 1");
        Assert.False(Window<LevelUpWnd>.Exist);
        Assert.DoesNotContain("LevelUpWnd", Game.Show());

        // With AccountLevel raised to 3 and the window reopened, the last-level label reads Lv.Max
        // and the gold becomes +300, a different display from the earlier Lv.2 to Lv.3 pair.
        user.AccountLevel = 3;
        Window<LevelUpWnd>.Open();
        Game.Run("frames 1");
        Assert.Contains(Row("LabelLastLevel", "UILabel", "\"Lv.Max\""), Game.Show());
        Assert.Contains(Row("LabelGold", "UILabel", "\"+300\""), Game.Show());
    }

    /// <summary>Quest 1's dialogue pauses the game, types over real time, pages on ButtonNext, then completes the quest, closes and calls back.</summary>
    [Fact]
    public void TalkDialoguePagesThroughAndCompletesTheQuest()
    {
        Game.ToMainWindow();
        bool called = false;
        TalkManager.Instance.BindTalkWindow(1, () => called = true);
        // Time is paused as soon as the talk is bound, yet frames still advance the typing: after
        // 6 frames the first line shows only "We".
        Assert.Equal(0f, Time.timeScale);
        Game.Run("frames 6");
        string show = Game.Show();
        Assert.Contains(Row("LabelName", "UILabel", "\"Guide\""), show);
        Assert.Contains(Row("SpriteIcon", "UISprite", "npc_guide"), show);
        Assert.Contains(Row("LabelText", "UILabel", "\"We\""), show);

        // This ButtonNext comes while the line is still typing and shows the whole sentence with
        // no frame run, rather than paging.
        Game.Run("click AnchorBottomLeft/ButtonNext");
        Assert.Contains(Row("LabelText", "UILabel", "\"Welcome! Line up blocks of one colour.\""), Game.Show());
        // The second ButtonNext pages to the player's line, which starts empty with the user's
        // name and icon and fills in over 60 frames while timeScale stays 0.
        Game.Run("click AnchorBottomLeft/ButtonNext");
        show = Game.Show();
        Assert.Contains(Row("LabelName", "UILabel", "\"" + PlayerDataManager.Instance.UserAttrib.Name + "\""), show);
        Assert.Contains(Row("SpriteIcon", "UISprite", "10男"), show);
        Assert.Contains(Row("LabelText", "UILabel", "\"\""), show);
        Game.Run("frames 60");
        Assert.Contains(Row("LabelText", "UILabel", "\"Got it, let's play!\""), Game.Show());
        Assert.False(called);
        Assert.Equal(0f, Time.timeScale);

        // ButtonNext on the fully typed last page ends the talk: the callback runs, quest 1 is
        // recorded, timeScale returns to 1, and no EmptyForLoadingWnd is left behind.
        Game.Run("click AnchorBottomLeft/ButtonNext", "frames 1");
        Assert.True(called);
        Assert.False(Window<TalkWnd>.Exist);
        Assert.Contains(PlayerDataManager.Instance.Quests.List, q => q.ID == 1);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("TalkWnd", Game.Show());
        Assert.False(Window<EmptyForLoadingWnd>.Exist);
    }

    /// <summary>
    /// TalkOpens binds a talk of the given type and returns whether TalkWnd opened. The callback
    /// must have run at once exactly when the window did not open. Closing the window and running a
    /// frame must then call back in the open case too.
    /// </summary>
    static bool TalkOpens(int type)
    {
        bool called = false;
        TalkManager.Instance.BindTalkWindow(type, () => called = true);
        bool open = Window<TalkWnd>.Exist;
        Assert.Equal(!open, called);
        Window<TalkWnd>.Close();
        Game.Run("frames 1");
        Assert.True(called);
        return open;
    }

    /// <summary>The talk is skipped (callback at once) for another Condition, another scene, a missing PreQuest, LimitLevel without rank 1, or a completed quest.</summary>
    [Fact]
    public void TalkIsSkippedUnlessItsConditionsHold()
    {
        Game.ToMainWindow();
        // The test edits the first TalkBase row in place; the finally block sets the three edited
        // fields back to 0 even when an assert fails.
        TalkBase row = TalkBaseManager.Instance.GetAllItem()[0];
        try
        {
            // Type 2 never opens here. TriggerLevel 5000 is not the current scene, so the talk is
            // skipped; setting it to the current scene's ID lets it open.
            Assert.False(TalkOpens(2));
            row.TriggerLevel = 5000;
            Assert.False(TalkOpens(1));
            row.TriggerLevel = SceneHelper.CurrentScene.ID;
            Assert.True(TalkOpens(1));

            // PreQuest 7 keeps the talk closed until quest 7 is completed through the request.
            row.PreQuest = 7;
            Assert.False(TalkOpens(1));
            Request(EOpCode.RequestComplteQuestCmd, new RequestComplteQuestCmd(7));
            Assert.True(TalkOpens(1));

            // LimitLevel 5000 opens the talk only after stage 5000 is synced with 1 as its second
            // argument; syncing with 2 still skips.
            row.LimitLevel = 5000;
            Assert.False(TalkOpens(1));
            Request(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 2, 0));
            Assert.False(TalkOpens(1));
            Request(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 0));
            Assert.True(TalkOpens(1));

            // Once quest 1 itself is completed, its talk is skipped.
            Request(EOpCode.RequestComplteQuestCmd, new RequestComplteQuestCmd(1));
            Assert.False(TalkOpens(1));
        }
        finally
        {
            row.TriggerLevel = row.PreQuest = row.LimitLevel = 0;
        }
    }

    /// <summary>MessageWnd's styles show or hide Confirm and Cancel (params overloads keep the layout); each button runs its handler, then closes.</summary>
    [Fact]
    public void MessageWindowStylesAndButtons()
    {
        Game.ToMainWindow();
        var wnd = Window<MessageWnd>.Open();
        // The OK style shows Confirm and hides Cancel. The params overload formats "Score {0}"
        // with 12 and keeps that layout, while the two-key overload sets the title and shows both
        // buttons.
        wnd.SetMessage("ui_loading", EMessageStyle.OK);
        string show = Game.Show();
        Assert.Contains(Row("LabelContent", "UILabel", "\"Loading...\""), show);
        Assert.Contains("ButtonConfirm", show);
        Assert.DoesNotContain("ButtonCancel", show);
        wnd.SetMessage("Score {0}", 12);
        Assert.Contains(Row("LabelContent", "UILabel", "\"Score 12\""), Game.Show());
        Assert.DoesNotContain("ButtonCancel", Game.Show());
        wnd.SetMessage("ui_good", "ui_great");
        show = Game.Show();
        Assert.Contains(Row("LabelTitle", "UILabel", "\"Good!\""), show);
        Assert.Contains("ButtonConfirm", show);
        Assert.Contains("ButtonCancel", show);
        wnd.SetMessage("ui_cool", EMessageStyle.CANCLE);
        Assert.DoesNotContain("ButtonConfirm", Game.Show());
        Assert.Contains("ButtonCancel", Game.Show());

        bool openInHandler = false;
        // The handler records Exist while it runs, which proves the window is still open during
        // the handler. No frame is needed for Exist to turn false after the click.
        wnd.CancleHandler = () => openInHandler = Window<MessageWnd>.Exist;
        Game.Run("click ItemGrid/ButtonCancel");
        Assert.True(openInHandler);
        Assert.False(Window<MessageWnd>.Exist);

        openInHandler = false;
        Window<MessageWnd>.Open().ConfirmHandler = () => openInHandler = Window<MessageWnd>.Exist;
        // After Confirm, one frame must pass before the window drops out of the dump.
        Game.Run("click ItemGrid/ButtonConfirm", "frames 1");
        Assert.True(openInHandler);
        Assert.False(Window<MessageWnd>.Exist);
        Assert.DoesNotContain("MessageWnd", Game.Show());
    }

    /// <summary>ErrorWnd shows a localized key or plain text; Confirm runs the handler and closes.</summary>
    [Fact]
    public void ErrorWindowShowsTheMessageAndConfirmCloses()
    {
        Game.ToMainWindow();
        var wnd = Window<ErrorWnd>.Open();
        wnd.SetMessage("ui_loading");
        Assert.Contains(Row("LabelContent", "UILabel", "\"Loading...\""), Game.Show());
        // Text that is not a localization key is shown unchanged.
        wnd.SetMessage("找不到表格数据");
        Assert.Contains(Row("LabelContent", "UILabel", "\"找不到表格数据\""), Game.Show());
        bool confirmed = false;
        wnd.ConfirmHandler = () => confirmed = true;
        Game.Run("click AnchorCenter/ButtonConfirm", "frames 1");
        Assert.True(confirmed);
        Assert.False(Window<ErrorWnd>.Exist);
        Assert.DoesNotContain("ErrorWnd", Game.Show());
    }

    /// <summary>RewardWnd lists a row for Gold and for Exp only when above zero, stacked by the grid; ButtonClose closes.</summary>
    [Fact]
    public void RewardWindowListsGoldAndExp()
    {
        Game.ToMainWindow();
        // Reward 201 gives two rows, with the exp row at y -40 below the gold row, so the grid
        // stacks them 40 units apart.
        Window<RewardWnd>.Open().BindRewardBase(RewardBaseManager.Instance.GetItem(201));
        string show = Game.Show();
        Assert.Contains(Row("LabelName", "UILabel", "\"Stage 1\""), show);
        Assert.Contains("[UILabel: \"金币: 200\"]", show);
        Assert.Contains("ItemControl(Clone) (0.0, -40.0, 0.0) [UILabel: \"经验: 150\"]", show);

        Window<RewardWnd>.Open().BindRewardBase(RewardBaseManager.Instance.GetItem(101));
        show = Game.Show();
        // Reward 101 leaves exactly one dump line containing ItemControl, the gold row.
        Assert.Single(show.Split('\n'), l => l.Contains("ItemControl"));
        Assert.Contains("金币: 100", show);
        Game.Run("click AnchorCenter/ButtonClose", "frames 1");
        Assert.DoesNotContain("RewardWnd", Game.Show());
    }

    /// <summary>The start's LoadingWnd shows the localized tip until the level is loaded; ShowLoadingStart's blocker closes itself after 5 s (300 frames).</summary>
    [Fact]
    public void LoadingWindowsShowTheTipAndCloseThemselves()
    {
        Game.Start();
        // The tip shows after 2 frames, and LoadingWnd is gone one frame later.
        Game.Run("frames 2");
        Assert.Contains(Row("LabelTip", "UILabel", "\"Loading...\""), Game.Show());
        Game.Run("frames 1");
        Assert.DoesNotContain("LoadingWnd", Game.Show());

        // The blocker is still present after 300 frames and gone at frame 301; at 60 frames a
        // second, 300 frames is 5 seconds.
        GlobalScript.ShowLoadingStart();
        Game.Run("frames 300");
        Assert.True(Window<EmptyForLoadingWnd>.Exist);
        Game.Run("frames 1");
        Assert.False(Window<EmptyForLoadingWnd>.Exist);
        Assert.DoesNotContain("EmptyForLoadingWnd", Game.Show());
    }

    /// <summary>GameSettingWnd selects the saved gesture at end of frame; clicking the other toggle saves it and the group keeps one on.</summary>
    [Fact]
    public void SettingWindowFollowsAndSavesTheGesture()
    {
        Game.ToMainWindow();
        // A saved value of 1 selects ToggleTypeII once a frame has run. Clicking ToggleTypeI saves
        // 0, and the -1 default shows the key was actually written.
        PlayerPrefs.SetInt("GameSettingGesture", 1);
        Window<GameSettingWnd>.Open();
        Game.Run("frames 1");
        Assert.Contains(Row("ToggleTypeI", "UIToggle", "False"), Game.Show());
        Assert.Contains(Row("ToggleTypeII", "UIToggle", "True"), Game.Show());

        Game.Run("click AnchorCenter/ToggleTypeI", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("GameSettingGesture", -1));
        Assert.Contains(Row("ToggleTypeI", "UIToggle", "True"), Game.Show());
        Assert.Contains(Row("ToggleTypeII", "UIToggle", "False"), Game.Show());

        Game.Run("click AnchorCenter/ButtonClose", "frames 1");
        Assert.DoesNotContain("GameSettingWnd", Game.Show());
    }

    /// <summary>Window&lt;T&gt;: Open replaces the instance without its close handler, Hide/Show, Close runs the handler after clearing the instance, ResourcesAll, CloseAll.</summary>
    [Fact]
    public void WindowsOpenReplaceHideCloseAndCloseAll()
    {
        Game.ToMainWindow();
        int closed = 0;
        bool existInHandler = true;
        // After the second Open, first compares equal to null, which is Unity's equality for a
        // destroyed object. closed stays 0 because the replaced instance's close handler is not
        // run.
        var first = Window<RewardWnd>.Open(() => { closed++; existInHandler = Window<RewardWnd>.Exist; });
        var second = Window<RewardWnd>.Open();
        Game.Run("frames 1");
        Assert.True(first == null);
        Assert.Same(second, Window<RewardWnd>.Instance);
        Assert.Single(WindowRoot.Instance.BaseWindows.OfType<RewardWnd>());
        Assert.Equal(0, closed);

        Window<RewardWnd>.Hide();
        Assert.DoesNotContain("RewardWnd", Game.Show());
        Window<RewardWnd>.Show();
        Assert.Contains("RewardWnd", Game.Show());

        // Close clears the instance before running the handler, so the handler sees Exist false.
        // OnClose is null afterwards, and second is destroyed after a frame.
        Window<RewardWnd>.Close();
        Game.Run("frames 1");
        Assert.Equal(1, closed);
        Assert.False(existInHandler);
        Assert.True(second == null);
        Assert.Null(Window<RewardWnd>.OnClose);
        Assert.Empty(WindowRoot.Instance.BaseWindows.OfType<RewardWnd>());

        Window<MessageWnd>.Open();
        Window<ErrorWnd>.Open();
        // ResourcesAll followed by CloseAll empties BaseWindows at once. The Exist checks and the
        // dump, which is left with only the UI root, are read after a frame; the Exist check also
        // covers InGameMainWnd.
        Window<ErrorWnd>.ResourcesAll();
        Window<ErrorWnd>.CloseAll();
        Assert.Empty(WindowRoot.Instance.BaseWindows);
        Game.Run("frames 1");
        Assert.False(Window<MessageWnd>.Exist || Window<ErrorWnd>.Exist || Window<InGameMainWnd>.Exist);
        Assert.Equal("UI (0.0, 0.0, 0.0)\n", Game.Show());
    }

    /// <summary>UIHelper: quality colours, stage names with the reverse and night tags, and h:m:s.ms times.</summary>
    [Fact]
    public void UIHelperFormatsColoursNamesAndTimes()
    {
        Game.Start();
        // Qualities 0 to 4 map to distinct colours, and 5 gives white as 0 does.
        Assert.Equal(new[] { "FFFFFF", "00FF00", "1E90FF", "FF00FF", "FFC125", "FFFFFF" },
            new[] { 0, 1, 2, 3, 4, 5 }.Select(UIHelper.GetQualityColor));
        Assert.Equal("Stage 1", UIHelper.GetLevelSetupName(LevelSetupManager.Instance.GetItem(5000)));
        // The reverse tag comes before the night tag, and each appears only when its flag is 1.
        Assert.Equal("[反向][黑夜]X", UIHelper.GetLevelSetupName(new LevelSetup { Reverse = 1, Night = 1, Name = "X" }));
        Assert.Equal("[黑夜]X", UIHelper.GetLevelSetupName(new LevelSetup { Night = 1, Name = "X" }));
        // 3723456 ms is 1 h, 2 min, 3 s and 456 ms, which gives 01:02:03.456.
        Assert.Equal("01:02:03.456", UIHelper.GetTime(3723456));
        Assert.Equal("00:00:00.000", UIHelper.GetTime(0));
    }

    /// <summary>SetUserData stores a value on an object in one UserData component, a later call overwrites it, and GetUserData gives the default when none is stored.</summary>
    [Fact]
    public void UserDataIsStoredOnTheObject()
    {
        Game.Start();
        var go = new GameObject("Holder");
        // Before anything is stored, an int reads 0 and a string reads null. Two sets leave one
        // UserData component holding the later value, 7.
        Assert.Equal(0, go.GetUserData<int>());
        Assert.Null(go.GetUserData<string>());
        go.SetUserData(5);
        go.SetUserData(7);
        Assert.Equal(7, go.GetUserData<int>());
        Assert.Single(go.GetComponents<UserData>());
    }
}
