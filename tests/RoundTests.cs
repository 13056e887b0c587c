/*
 * Drives whole rounds of the block game through the Game harness. Each test enters a round,
 * presses screen columns or sets private level fields through Game.Set, advances frames, and
 * checks clear counts, colours, windows, sounds and log output. The static helpers read the live
 * GameLevel singleton on every call, so they always see the current round. Die gives the
 * finish-screen tests a quick end; it relies on Game.ToRound having run first, so that the level
 * and the CubeParent object exist.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RoundTests
{
    static GameLevel Level { get { return GameLevel.Instance; } }
    /// <summary>
    /// Reads the private list of cube rows; index 0 is the row the tests match against first and
    /// index 1 the one after it.
    /// </summary>
    static BoxCube[] Row(int i) { return Game.Get<List<BoxCube[]>>(Level, "mLinesCubeList")[i]; }
    static int MyColor { get { return Game.Get<int>(Level, "myColor"); } }
    static Transform Field { get { return GameObject.Find("CubeParent").transform; } }

    /// <summary>The column (-2..2) of row i whose cube has the player's colour.</summary>
    static int MatchColumn(int i)
    {
        BoxCube[] row = Row(i);
        // A five-cube row's index 0..4 is shifted by 2 to a centred column, so index 0 gives -2
        // and index 4 gives 2; 99 comes back when no cube has the player's colour.
        for (int c = 0; c < row.Length; c++) if (row[c].getColor() == MyColor) return c - 2;
        return 99;
    }

    /// <summary>
    /// Columns are 108 units apart around x 270, pressed at y 480: column -2 presses x 54, column 0
    /// x 270, column 2 x 486.
    /// </summary>
    static void PressColumn(int column) { Game.Run("press " + (270 + 108 * column) + " 480"); }

    /// <summary>Lifts the field to just under the death line and runs the death, with no clears.</summary>
    static void Die()
    {
        // mDistroyCheckDelay is forced to -1000 before the move, as TheRoundEndsAboveHeightEight
        // also does before its height checks.
        Game.Set(Level, "mDistroyCheckDelay", -1000);
        // The field offset subtracts the cube's local height, so field y plus that height is 7.99;
        // a cube at local y 2.5 puts the field at 5.49.
        Field.position = new Vector3(0f, 7.99f - Game.Get<BoxCube>(Level, "myCube").transform.localPosition.y, 0f);
        // Two frames give the level time to react to the new height before callers check for the
        // finish window.
        Game.Run("frames 2");
    }

    [Fact]
    public void ARoundClearsMatchingRowsAndEndsInTheFinishScreen()
    {
        Game.ToRound();
        Assert.Contains("FightMainWnd(Clone)", Game.Show());
        // Keeps the starting height so the rise after the first clear can be compared.
        float start = Field.position.y;
        PressColumn(MatchColumn(0));
        Game.Run("frames 5");
        // Five frames held in the matching column are enough for exactly one clear.
        Assert.Equal(1, Level.mClearLineCount);
        Assert.True(Field.position.y > start);
        // Ten more frames may clear further rows, so the combo box and speed are checked against
        // whatever count was reached: with 3 clears the label reads 3, the slider 0.30 and
        // mMoveSpeed 1.215.
        Game.Run("frames 10");
        int count = Level.mClearLineCount;
        string box = Game.Show("UnitComboBox(Clone)");
        Assert.Contains("[UILabel: \"" + count + "\"]", box);
        Assert.Contains("[UISlider: 0." + count + "0]", box);
        Assert.Contains("NGUITools.PlaySound: 2", Game.Output);
        Assert.Equal(1.2f + 0.005f * count, Game.Get<float>(Level, "mMoveSpeed"), 3);

        // Releasing stops matching, so the field keeps rising; the loop waits up to 100 batches of
        // 60 frames for the finish window.
        Game.Run("release");
        for (int i = 0; i < 100 && !Window<FightFinishWnd>.Exist; i++) Game.Run("frames 60");
        Game.Run("frames 1");
        Assert.Contains("NGUITools.PlaySound: die", Game.Output);
        // Best equals the score here, which holds only when no higher best was stored before this
        // round.
        string finish = Game.Show(), score = Level.mClearLineCount.ToString();
        Assert.Contains("LabelScore (0.0, 0.0, 0.0) [UILabel: \"" + score + "\"]", finish);
        Assert.Contains("[UILabel: \"Best: " + score + "\"]", finish);
        Assert.DoesNotContain("Exception", Game.Output);
    }

    /// <summary>A match must hold five checked frames; a column change starts the count again.</summary>
    [Fact]
    public void ARowClearsOnlyAfterFiveMatchingFramesInOneColumn()
    {
        Game.ToRound();
        // other is a neighbouring column: match 2 gives 1, any other match gives match + 1, so -2
        // gives -1.
        int match = MatchColumn(0), other = match == 2 ? 1 : match + 1;
        PressColumn(other);
        Game.Run("frames 1");
        PressColumn(match);
        Game.Run("frames 4");
        PressColumn(other);
        Game.Run("frames 1");
        PressColumn(match);
        Game.Run("frames 4");
        // Two runs of four matching frames, each broken by a frame in the other column, leave the
        // count short of five with no clear.
        Assert.Equal(0, Level.mClearLineCount);
        // One more matching frame makes five in a row and clears exactly one row.
        Game.Run("frames 1");
        Assert.Equal(1, Level.mClearLineCount);
    }

    /// <summary>A full bar gives three bonus clears that need no match; then the bar is empty.</summary>
    [Fact]
    public void AFullComboBarGivesThreeBonusClears()
    {
        Game.ToRound();
        // Starting the bar at 0.95 lets a single clear fill it.
        Game.Set(Level, "mComboSlider", 0.95f);
        PressColumn(MatchColumn(0));
        // Releasing right after the clear means later clears come from the bonus, not from a held
        // match.
        Game.Run("frames 5", "release");
        Assert.Contains("NGUITools.PlaySound: wow", Game.Output);
        Assert.Equal(3, Game.Get<int>(Level, "mBonusClearCount"));
        Assert.Contains(" Label (0.0, 0.0, 0.0) [UILabel: \"", Game.Show());
        // Steps one frame at a time, at most 100, until the bonus clears are used up.
        for (int i = 0; i < 100 && Game.Get<int>(Level, "mBonusClearCount") > 0; i++) Game.Run("frames 1");
        // One matched clear plus three bonus clears gives 4.
        Assert.Equal(4, Level.mClearLineCount);
        Assert.Equal(0f, Game.Get<float>(Level, "mComboSlider"));
    }

    /// <summary>The colour changes once the count is reached, unless the new front row matches under the cube.</summary>
    [Fact]
    public void TheColourChangesOnlyOffAMatch()
    {
        Game.ToRound();
        int match = MatchColumn(0), color = MyColor;
        // With the count at 4, the first clear raises it to 5, where a change is due.
        Game.Set(Level, "mChangeColorCount", 4);
        // Row 1 gets the player's colour in the matching column, so after the first clear the cube
        // sits over a match and the change is held back.
        Row(1)[match + 2].setColor(color);
        // (color + 1) % 5 differs from color for any colour 0..4, so row 2 does not match and the
        // next clear lets the change happen.
        Row(2)[match + 2].setColor((color + 1) % 5);
        PressColumn(match);
        Game.Run("frames 5");
        Assert.False(Game.Get<bool>(Level, "mCanChangeColor"));
        Assert.Equal(5, Game.Get<int>(Level, "mChangeColorCount"));

        // Waits up to 30 frames for the second clear, which resets the count to 0.
        for (int i = 0; i < 30 && Level.mClearLineCount < 2; i++) Game.Run("frames 1");
        Assert.Equal(0, Game.Get<int>(Level, "mChangeColorCount"));
        // 40 frames let the colour-change animation finish before the new colour and the cube's
        // own colour are compared.
        Game.Run("frames 40");
        Assert.NotEqual(color, MyColor);
        Assert.False(Level.mChangingColorAnim);
        Assert.Equal(MyColor, Game.Get<BoxCube>(Level, "myCube").getColor());
    }

    /// <summary>Death comes when the player's cube rises above 8.</summary>
    [Fact]
    public void TheRoundEndsAboveHeightEight()
    {
        Game.ToRound();
        Game.Set(Level, "mDistroyCheckDelay", -1000);
        Field.position = new Vector3(0f, 6.9f, 0f);
        Game.Run("frames 2");
        Assert.False(Window<FightFinishWnd>.Exist);
        Die();
        Assert.True(Window<FightFinishWnd>.Exist);
    }

    /// <summary>The finish screen keeps the best score and restarts a new round.</summary>
    [Fact]
    public void TheFinishScreenKeepsTheBestScoreAndRestarts()
    {
        Game.ToRound();
        // A stored best of 7, above this round's 3, must survive the death.
        PlayerPrefs.SetInt("BestScore", 7);
        Level.mClearLineCount = 3;
        Die();
        Assert.Contains("[UILabel: \"Best: 7\"]", Game.Show());
        Assert.Contains("====>>CheckRewardAd", Game.Output);
        // Restart resets the clear count and the dead flag and raises the play count to 1.
        Game.Run("click AnchorCenter/ButtonStart", "frames 1");
        Assert.False(Window<FightFinishWnd>.Exist);
        Assert.Equal(0, Level.mClearLineCount);
        Assert.Equal(1, Level.mTotalPlayCount);
        Assert.False(Game.Get<bool>(Level, "mDead"));
        // 9 beats the stored 7, so the second death writes it as the new best.
        Level.mClearLineCount = 9;
        Die();
        Assert.Equal(9, PlayerPrefs.GetInt("BestScore"));
    }

    /// <summary>On an odd play count an interstitial shows first, then the finish buttons.</summary>
    [Fact]
    public void OddPlaysShowAnInterstitialBeforeTheButtons()
    {
        Game.ToRound();
        Level.mTotalPlayCount = 1;
        Die();
        Assert.Contains("====>>CheckInterstitialAd:True", Game.Output);
        Assert.Contains("====>>InterstitialAdDismissed", Game.Output);
        Assert.Contains("====>>AdDismissed InterstitialAdEnd", Game.Output);
        Assert.Contains("ButtonStart", Game.Show());
    }

    /// <summary>Above ten points the Continue button counts down; the video continues the round seven lower.</summary>
    [Fact]
    public void AboveTenPointsARewardedVideoContinuesTheRound()
    {
        Game.ToRound();
        // 11 clears puts the score above ten, which offers Continue in place of Restart.
        Level.mClearLineCount = 11;
        Die();
        Game.Run("frames 30");
        string finish = Game.Show();
        Assert.Contains("ButtonContinue", finish);
        Assert.DoesNotContain("ButtonStart", finish);
        // After 30 frames the countdown slider has left its full value of 1.00.
        Assert.DoesNotContain("[UISlider: 1.00]", finish);
        float y = Field.position.y;
        Game.Run("click AnchorCenter/ButtonContinue", "frames 1");
        Assert.Contains("====>>VideoAdStart", Game.Output);
        Assert.False(Window<FightFinishWnd>.Exist);
        Assert.True(Level.mHadContinue);
        // The continue lowers the field by about 7, checked within 0.1 either side.
        Assert.InRange(Field.position.y, y - 7.1f, y - 6.9f);
        Assert.False(Game.Get<bool>(Level, "mDead"));

        // The continue is used up, so the next death offers only Restart.
        Die();
        Assert.Contains("ButtonStart", Game.Show());
        Assert.DoesNotContain("ButtonContinue", Game.Show());
    }

    /// <summary>The Continue offer runs out after five seconds and gives way to Restart.</summary>
    [Fact]
    public void TheContinueOfferRunsOut()
    {
        Game.ToRound();
        Level.mClearLineCount = 11;
        Die();
        // 310 frames is just over five seconds at 60 frames per second.
        Game.Run("frames 310");
        Assert.Contains("ButtonStart", Game.Show());
        Assert.DoesNotContain("ButtonContinue", Game.Show());
    }

    /// <summary>The sound toggle mutes the game's sounds.</summary>
    [Fact]
    public void TheSoundToggleMutes()
    {
        Game.ToRound();
        Die();
        // The toggle sits on the finish screen, so the round is ended first to reach it.
        Game.Run("click AnchorTopLeft/ToggleSound");
        Assert.Equal(0f, NGUITools.soundVolume);
        Assert.Contains("[UIToggle: False]", Game.Show());
        Game.Run("click AnchorCenter/ButtonStart", "frames 1");
        Die();
        // Split yields two pieces for one occurrence, so only the first death played its sound.
        Assert.Equal(2, Game.Output.Split("PlaySound: die").Length);
    }

    /// <summary>Share captures the screen and hands the score to the share SDK.</summary>
    [Fact]
    public void ShareSendsAScreenshotAndTheScore()
    {
        Game.ToRound();
        Level.mClearLineCount = 4;
        Die();
        // Deleting any old screenshot first makes its presence afterwards prove a new capture.
        File.Delete(Application.persistentDataPath + "/share.png");
        Game.Run("click AnchorCenter/ButtonShare", "frames 2");
        Assert.True(File.Exists(Application.persistentDataPath + "/share.png"));
        Assert.Contains("ShareSDK.ShowPlatformList: text = 我在疯狂碎粉方块中获得了4分", Game.Output);
        Assert.Contains("showToast(ResponseState.Success)", Game.Output);
    }

    /// <summary>Escape shows the exit ad, whose exit quits the game.</summary>
    [Fact]
    public void EscapeLeavesThroughTheExitAd()
    {
        Game.ToMainWindow();
        Game.Run("key Escape", "frames 5");
        Assert.Contains("ExitAdPresent", Game.Output);
        Assert.True(Player.quitRequested);
        // Player.Quit carries out the recorded quit request, after which OnApplicationQuit appears
        // in the output.
        Player.Quit();
        Assert.Contains("OnApplicationQuit", Game.Output);
    }

    /// <summary>The native side's callbacks: SDK results, reward and interstitial results.</summary>
    [Fact]
    public void SdkCallbacksAreParsedAndMapped()
    {
        Game.ToRound();
        // The log shows the part of the data after '#', here u42, as the uid.
        Game.Run("send BaiduCBMessage OnGameSdkCallback {\"callbackType\":\"Login\",\"code\":0,\"data\":\"tok#u42\"}");
        Assert.Contains("login succeeded: uid==================u42", Game.Output);
        // Reward ad results set mVideoIsReady: onFailed clears it and onReady sets it.
        Game.Run("send BaiduCBMessage RewardAdResult onFailed");
        Assert.False(BaiduGameSDK.mVideoIsReady);
        Game.Run("send BaiduCBMessage RewardAdResult onReady");
        Assert.True(BaiduGameSDK.mVideoIsReady);

        Die();
        Game.Run("send BaiduCBMessage InterstitialAdResult Clicked");
        // DOTween.Kill returns how many tweens with that id it killed, so 1 shows a "continue"
        // tween ran after Clicked, and the 0 after Completed shows that result started none.
        Assert.Equal(1, DG.Tweening.DOTween.Kill("continue"));
        Game.Run("send BaiduCBMessage InterstitialAdResult Completed");
        Assert.Equal(0, DG.Tweening.DOTween.Kill("continue"));
        // A VideoSuccess callback with code 0 closes the finish window and continues the round.
        Game.Run("send BaiduCBMessage OnGameSdkCallback {\"callbackType\":\"VideoSuccess\",\"code\":0,\"data\":\"onComplete\"}");
        Assert.False(Window<FightFinishWnd>.Exist);
        Assert.True(Level.mHadContinue);
    }
}
