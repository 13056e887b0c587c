/*
 * Drives every profile request through PlayerDataManager.Register and checks its answer, the
 * PlayerPrefs save and the resulting gold, gem, experience, backpack and records. Each fact builds
 * a new profile with Game.ToMainWindow. It then sends requests and writes UserAttrib fields
 * directly to reach edge cases, and checks sums worked out by hand from the tables TableWriter
 * produces. Success is an empty or null answer. A refusal is a message that must leave the saved
 * string untouched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ProfileTests
{
    static PlayerDataManager P { get { return PlayerDataManager.Instance; } }
    static UserAttrib U { get { return P.UserAttrib; } }
    /// <summary>
    /// The whole profile as one string, compared with the hex of the serialized data after a
    /// reload.
    /// </summary>
    static string Saved { get { return PlayerPrefs.GetString("PlayerData"); } }

    static string Ask(EOpCode code, RequestCmd request)
    {
        // Stays null unless Register calls back before returning.
        string answer = null;
        P.Register(code, request, err => answer = err);
        return answer;
    }

    static void Ok(EOpCode code, RequestCmd request)
    {
        // Passes only for a null or empty answer; the op code on both sides names the request when
        // it fails.
        Assert.Equal(code + ": ", code + ": " + Ask(code, request));
    }

    /// <summary>Asks with an unsaved change in memory, so a save by the refusal would show.</summary>
    static string Refused(EOpCode code, RequestCmd request)
    {
        // A change held only in memory: if the refusal saved, Saved would differ from the copy
        // taken next.
        U.MapPoint++;
        string saved = Saved;
        string answer = Ask(code, request);
        Assert.Equal(saved, Saved);
        return answer;
    }

    /// <summary>Level-up windows opened since the last frame: the one shown and any a reopen detached to destroy.</summary>
    static int LevelUpWindows()
    {
        // Player's static field is read through reflection, since Get with a Type target reads
        // statics.
        var roots = Game.Get<List<GameObject>>(typeof(Player), "roots");
        return Regex.Matches(Game.Show(), @"LevelUpWnd\(Clone\)").Count + roots.Count(g => g.name == "LevelUpWnd(Clone)");
    }

    /// <summary>Every request kind succeeds and saves; the profile comes back unchanged after a restart.</summary>
    [Fact]
    public void EveryRequestIsSavedAndTheProfileLoadsUnchanged()
    {
        Game.ToMainWindow();
        var requests = new (EOpCode, RequestCmd)[]
        {
            (EOpCode.RequestClickLevelSetupCmd, new RequestClickLevelSetupCmd(5000)),
            (EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 0)),
            (EOpCode.RequestBestTimeCmd, new RequestBestTimeCmd(5000, 58)),
            (EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0)),
            (EOpCode.RequestUpTalent, new RequestUpTalent(1)),
            (EOpCode.RequestBuyCmd, new RequestBuyCmd(2002)),
            (EOpCode.RequestEquipmentCmd, new RequestEquipmentCmd(2002)),
            (EOpCode.RequestChest, new RequestChest(1000)),
            (EOpCode.RequestSynthesis, new RequestSynthesis(1001)),
            (EOpCode.RequestEquipmentCarCmd, new RequestEquipmentCarCmd(1001)),
            (EOpCode.RequestLevelUp, new RequestLevelUp(1000)),
            (EOpCode.RequestComplteQuestCmd, new RequestComplteQuestCmd(1)),
            (EOpCode.RequestChangeUserInfoCmd, new RequestChangeUserInfoCmd("Zed", "icon")),
        };
        // Each request must change the saved string, so every kind both succeeds and writes.
        foreach (var (code, request) in requests)
        {
            string before = Saved;
            Ok(code, request);
            Assert.NotEqual(before, Saved);
        }
        string saved = Saved;

        // Keeping PlayerPrefs makes the profile come back from the save; three frames let it load
        // before the byte-for-byte comparison.
        Game.Start(false);
        Game.Run("frames 3");
        Assert.Equal(saved, GlobalScript.ToHexString(GlobalScript.Serialize(P.Data)));
        Assert.Equal((2, 50, 2500, 345, 1001), (U.AccountLevel, U.Exp, U.Gold, U.Gem, U.Role));
        Assert.Equal(("Zed", "icon"), (U.Name, U.Icon));
        var record = P.PveRecords.List[5000];
        Assert.Equal((58, 1), (record.Time, record.IsNew));
        Assert.Equal(new[] { 1, 0, 0 }, record.Difficulty);
        Assert.Equal(new[] { true, false, false }, record.ClearReward);
        Assert.Equal(1, Assert.Single(P.Quests.List).ID);
        Assert.Equal(new[] { 1 }, P.Data.TalentDatas.List);
        var pack = P.BackPack;
        Assert.Equal(4, pack.Key);
        Assert.Equal(new[] { 1000, 1001, 2001, 2002 }, pack.Items.Values.Select(i => i.Base).OrderBy(b => b));
        Assert.Equal(2002, Assert.Single(pack.FindEquipItems()).Base);
        Assert.Equal(2, pack.FindItemWithBase(1000).Attrib.Level);
        Assert.DoesNotContain("Exception", Game.Output);
    }

    /// <summary>Each refusal answers its message and writes nothing.</summary>
    [Fact]
    public void RefusalsAnswerTheirMessageAndSaveNothing()
    {
        Game.ToMainWindow();
        // A bought light 2002 and car 1000 give the later refusals items to hit.
        Ok(EOpCode.RequestBuyCmd, new RequestBuyCmd(2002));
        Ok(EOpCode.RequestChest, new RequestChest(1000));

        Assert.Equal("找不到该物品", Refused(EOpCode.RequestEquipmentCmd, new RequestEquipmentCmd(9999)));
        Assert.Equal("该物品并不是装备", Refused(EOpCode.RequestEquipmentCmd, new RequestEquipmentCmd(1000)));
        // The new profile's account level is below this light's Level 2.
        Assert.Equal("等级不足", Refused(EOpCode.RequestEquipmentCmd, new RequestEquipmentCmd(2002)));
        Assert.Equal("没有找到该车辆", Refused(EOpCode.RequestEquipmentCarCmd, new RequestEquipmentCarCmd(1001)));
        Assert.Equal("该物品并不是车辆", Refused(EOpCode.RequestEquipmentCarCmd, new RequestEquipmentCarCmd(2001)));
        Assert.Equal("找不到表格数据", Refused(EOpCode.RequestBuyCmd, new RequestBuyCmd(9999)));
        Assert.Equal("找不到表格数据", Refused(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(9999, 1, 0)));
        Assert.Equal("找不到表格数据", Refused(EOpCode.RequestSynthesis, new RequestSynthesis(9999)));

        Assert.Equal("没有找到该车辆", Refused(EOpCode.RequestLevelUp, new RequestLevelUp(1001)));
        Assert.Equal("该物品并不是车辆", Refused(EOpCode.RequestLevelUp, new RequestLevelUp(2001)));
        // 49 is one gem short of car 1000's Synthesis cost of 50, and short of level 1's UseGem of
        // 100.
        U.Gem = 49;
        Assert.Equal("美元不足", Refused(EOpCode.RequestLevelUp, new RequestLevelUp(1000)));
        Assert.Equal("碎片不足", Refused(EOpCode.RequestSynthesis, new RequestSynthesis(1000)));
        U.Gem = 100;
        // Exactly 100 pays level 1's UseGem; level 2 has no next row, so even 500 gems are
        // refused.
        Ok(EOpCode.RequestLevelUp, new RequestLevelUp(1000));
        U.Gem = 500;
        Assert.Equal("车辆已经满级", Refused(EOpCode.RequestLevelUp, new RequestLevelUp(1000)));

        // 199 is one short of 2002's Gold of 200; 99 is one short of the chest's 100.
        U.Gold = 199;
        Assert.Equal("金币不足", Refused(EOpCode.RequestBuyCmd, new RequestBuyCmd(2002)));
        U.Gold = 99;
        Assert.Equal("金币不足", Refused(EOpCode.RequestChest, new RequestChest(2001)));
        U.Gold = 2000;

        // Spends the one talent point, so talent 2 is then refused for points.
        Ok(EOpCode.RequestUpTalent, new RequestUpTalent(1));
        Assert.Equal("找不到表格数据", Refused(EOpCode.RequestUpTalent, new RequestUpTalent(9)));
        Assert.Equal("无法重复升级天赋", Refused(EOpCode.RequestUpTalent, new RequestUpTalent(1)));
        Assert.Equal("天赋点不足", Refused(EOpCode.RequestUpTalent, new RequestUpTalent(2)));

        Assert.Equal("找不到表格数据", Refused(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(9999, 0)));
        // 4000 has a LevelSetup row but no ClearReward, so the lookup still fails.
        Assert.Equal("找不到表格数据", Refused(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(4000, 0)));
        // This profile holds no record for 5000 yet.
        Assert.Equal("找不到副本数据", Refused(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0)));
        // Rank 2 at difficulty 0 is not first, so the claim is refused; rank 1 then allows exactly
        // one claim.
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 2, 0));
        Assert.Equal("未达到第一名", Refused(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0)));
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 0));
        Ok(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0));
        Assert.Equal("该关卡已领取过通过奖励", Refused(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0)));
    }

    /// <summary>Equip toggles and keeps one per SubType; items never stack; chest duplicates pay Decomposition; records keep the best.</summary>
    [Fact]
    public void RequestsKeepTheirRules()
    {
        Game.ToMainWindow();
        var pack = P.BackPack;
        // Level 2 meets light 2002's Level, so equipping it is allowed.
        U.AccountLevel = 2;
        Ok(EOpCode.RequestBuyCmd, new RequestBuyCmd(2002));
        Ok(EOpCode.RequestEquipmentCmd, new RequestEquipmentCmd(2002));
        Assert.Equal(2002, Assert.Single(pack.FindEquipItems()).Base);
        // A second equip of the same item takes it off.
        Ok(EOpCode.RequestEquipmentCmd, new RequestEquipmentCmd(2002));
        Assert.Null(pack.FindEquipItemWithSub(1));

        // One item, ID 3, holds both pieces, so the base count is 1 + 2 = 3. After removal the
        // bought light gets ID 4, so IDs are not reused, and it sits beside the default light
        // instead of stacking on it.
        Assert.Equal(3, pack.AddItem(2001, 2).ID);
        Assert.Equal(3, pack.FindItemCountWithBase(2001));
        pack.RemoveItem(3);
        Ok(EOpCode.RequestBuyCmd, new RequestBuyCmd(2001));
        Assert.Equal(4, pack.Key);
        Assert.Equal(2, pack.FindItemsWithBase(2001).Count);

        int gold = U.Gold;
        // With a chest price of 100 each, the second finds car 1000 owned and pays back its
        // Decomposition of 100: net 100 + 100 − 100.
        Ok(EOpCode.RequestChest, new RequestChest(1000));
        Ok(EOpCode.RequestChest, new RequestChest(1000));
        Assert.Equal(gold - 100, U.Gold);
        Assert.Single(pack.FindItemsWithBase(1000));

        Ok(EOpCode.RequestClickLevelSetupCmd, new RequestClickLevelSetupCmd(5000));
        // 70 is slower than 62 and is dropped; 58 replaces it. Level 3000 gets a record without a
        // click.
        Ok(EOpCode.RequestBestTimeCmd, new RequestBestTimeCmd(5000, 62));
        Ok(EOpCode.RequestBestTimeCmd, new RequestBestTimeCmd(5000, 70));
        Assert.Equal(62, P.PveRecords.List[5000].Time);
        Ok(EOpCode.RequestBestTimeCmd, new RequestBestTimeCmd(5000, 58));
        Ok(EOpCode.RequestBestTimeCmd, new RequestBestTimeCmd(3000, 90));
        Assert.Equal((58, 90), (P.PveRecords.List[5000].Time, P.PveRecords.List[3000].Time));

        gold = U.Gold;
        // At difficulty 2, ranks 3, 4, 1 and 2 pay ThreeGold 200, FourGold 100, OneGold 400 and
        // TwoGold 300. Rank 5 and level 4000 add nothing, so the total is 1000. Difficulty keeps
        // the best rank per slot, 0 meaning none: [0, 5, 1].
        foreach (int rank in new[] { 3, 4, 1, 2 }) Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, rank, 2));
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 5, 1));
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(4000, 1, 0));
        Assert.Equal(gold + 200 + 100 + 400 + 300, U.Gold);
        Assert.Equal(new[] { 0, 5, 1 }, P.PveRecords.List[5000].Difficulty);
        Assert.Equal(new[] { 1, 0, 0 }, P.PveRecords.List[4000].Difficulty);

        // A click sets IsNew back to 1.
        P.PveRecords.List[4000].IsNew = 0;
        Ok(EOpCode.RequestClickLevelSetupCmd, new RequestClickLevelSetupCmd(4000));
        Assert.Equal(1, P.PveRecords.List[4000].IsNew);
        // Completing quest 1 twice leaves one entry.
        Ok(EOpCode.RequestComplteQuestCmd, new RequestComplteQuestCmd(1));
        Ok(EOpCode.RequestComplteQuestCmd, new RequestComplteQuestCmd(1));
        Assert.Single(P.Quests.List);
    }

    /// <summary>Experience over two levels (each level's own threshold, rewards paid with their Gem) opens the window once; with no next row it stays stored.</summary>
    [Fact]
    public void ExperienceLevelsUpAndStopsWithoutANextRow()
    {
        Game.ToMainWindow();
        // First place at difficulties 0 and 1 lets both clear rewards be claimed; gold is read
        // after these pay.
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 0));
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 1));
        U.Exp = 160;
        int gold = U.Gold, gem = U.Gem;
        // 160 + 150 = 310. Level 1 takes 100 and pays reward 102 (200 gold, 20 gem). Level 2 takes
        // 200 and pays reward 103 (300 gold, 30 gem). That leaves 10 at level 3, plus the stage's
        // own 200 gold and 5 gem.
        Ok(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0));
        Assert.Equal((3, 10, gold + 200 + 200 + 300, gem + 5 + 20 + 30), (U.AccountLevel, U.Exp, U.Gold, U.Gem));
        Assert.Equal(1, LevelUpWindows());
        // Closing the window and stepping a frame clears it, so the next count starts from zero.
        Game.Run("frames 1");
        Window<LevelUpWnd>.Close();
        Game.Run("frames 1");

        // 200 + 150 = 350 reaches level 3's Exp of 300, but there is no row 4, so the experience
        // stays stored.
        U.Exp = 200;
        Ok(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 1));
        Assert.Equal((3, 350), (U.AccountLevel, U.Exp));
        Assert.Equal(0, LevelUpWindows());
    }

    /// <summary>Talent bonuses add up in thousandths of the reward's Gold and Exp, floored.</summary>
    [Fact]
    public void TalentsRaiseRewardsInFlooredThousandths()
    {
        Game.ToMainWindow();
        // Level 3 needs 300 experience, so neither reward below levels up.
        U.AccountLevel = 3;
        // Merchant adds 100‰ gold and 50‰ exp. The reward of 200 gold and 150 exp gives 200 + 20 =
        // 220 and 150 + floor(7.5) = 157.
        Ok(EOpCode.RequestUpTalent, new RequestUpTalent(2));
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 0));
        Ok(EOpCode.RequestSyncLevelCmd, new RequestSyncLevelCmd(5000, 1, 1));
        int gold = U.Gold;
        Ok(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 0));
        Assert.Equal((gold + 220, 157), (U.Gold, U.Exp));
        // With Scholar, the totals are 150‰ each: 200 + 30 = 230 gold and 150 + floor(22.5) = 172
        // exp. Talents cost no gold here.
        Ok(EOpCode.RequestUpTalent, new RequestUpTalent(1));
        Ok(EOpCode.RequestClearRewardCmd, new RequestClearRewardCmd(5000, 1));
        Assert.Equal((gold + 220 + 230, 157 + 172), (U.Gold, U.Exp));
    }

    /// <summary>The equipped default item gives an EquipItem with its table row; a car gives none.</summary>
    [Fact]
    public void EquippedItemBecomesAnEquipItemAndACarDoesNot()
    {
        Game.ToMainWindow();
        Item light = Assert.Single(P.BackPack.FindEquipItems());
        EquipItem equip = light.ToEquipItem();
        Assert.Same(light, equip.Item);
        Assert.Equal(2001, equip.ItemBase.ID);
        Assert.Equal((2001, 2), (equip.EquipAttrib.ID, equip.EquipAttrib.EnginePower));
        Ok(EOpCode.RequestBuyCmd, new RequestBuyCmd(1000));
        // Car 1000 has no EquipAttrib row, and asking for it must log no missing-table message.
        Assert.Null(P.BackPack.FindItemWithBase(1000).ToEquipItem());
        Assert.DoesNotContain("找不到表格数据", Game.Output);
    }
}
