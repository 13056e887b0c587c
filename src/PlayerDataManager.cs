/*
 * Serves player requests locally. Register dispatches each opcode, checks the request against
 * config-table singletons, changes the shared PlayerData, and replies through the response
 * callback with an empty string on success or an error text. It then stores the whole data as
 * hex-encoded protobuf under the PlayerPrefs key "PlayerData". RequestInGameCmd has to come first,
 * since it loads or creates mData, and every other case and accessor dereferences that field. The
 * On* methods replace parts of the data directly without saving. AddRewardBase and AddExp call
 * each other to pay rewards and raise the account level, saving after every reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家信息管理子系统
/// </summary>
public class PlayerDataManager : Singleton<PlayerDataManager>
{
    /// <summary>
    /// Null until RequestInGameCmd or OnPlayerData runs, and null again after Clear. The accessors
    /// below dereference it without a check.
    /// </summary>
    private PlayerData mData;

    public PlayerData Data
    {
        get
        {
            return this.mData;
        }
    }

    /// <summary>
    /// Reads through mData; the PlayerData getter turns a missing section into a new default rather
    /// than null.
    /// </summary>
    public UserAttrib UserAttrib
    {
        get
        {
            return this.mData.UserAttrib;
        }
    }

    public MainAttrib MainAttrib
    {
        get
        {
            return this.mData.MainAttrib;
        }
    }

    public Package BackPack
    {
        get
        {
            return this.mData.Packages.BackPack;
        }
    }

    public PveRecords PveRecords
    {
        get
        {
            return this.mData.PveRecords;
        }
    }

    public Quests Quests
    {
        get
        {
            return this.mData.Quests;
        }
    }

    /// <summary>
    /// Replaces the whole data and initializes its packages. Unlike Register, it writes nothing to
    /// PlayerPrefs.
    /// </summary>
    public void OnPlayerData(PlayerData data)
    {
        this.mData = data;
        this.mData.Init();
    }

    /// <summary>
    /// Stores the value as given; a null is replaced with a fresh default on the next read of the
    /// property.
    /// </summary>
    public void OnUserAttrib(UserAttrib data)
    {
        this.mData.UserAttrib = data;
    }

    public void OnMainAttrib(MainAttrib data)
    {
        this.mData.MainAttrib = data;
    }

    /// <summary>
    /// Init runs on the newly stored backpack so its items are prepared before any lookup reaches
    /// them.
    /// </summary>
    public void OnBackPack(Package data, bool equip)
    {
        this.mData.Packages.BackPack = data;
        this.mData.Packages.BackPack.Init();
    }

    public void OnPveRecords(PveRecords data)
    {
        this.mData.PveRecords = data;
    }

    /// <summary>
    /// After this, every accessor and every Register case other than RequestInGameCmd dereferences
    /// null until data is loaded again.
    /// </summary>
    public void Clear()
    {
        this.mData = null;
    }

    /// <summary>
    /// Every case replies exactly once through response. Error branches return at once, so the
    /// final save is skipped, although changes made earlier in that case (gold paid by online PvP
    /// stages before an invalid difficulty, for example) stay in memory. Successful cases break and
    /// reach the save at the end.
    /// </summary>
    public void Register(EOpCode code, RequestCmd request, MainScript.OnResponse response)
    {
        switch (code)
        {
            case EOpCode.RequestInGameCmd:
                {
                    // PlayerPrefs.GetString returns an empty string for a missing key, so both a
                    // missing key and an empty value lead to creating a new player.
                    string value = PlayerPrefs.GetString("PlayerData");
                    if (string.IsNullOrEmpty(value))
                    {
                        this.mData = new PlayerData();
                        this.UserAttrib.ID = Guid.NewGuid().ToString();
                        // The integer overload of Random.Range excludes its upper bound, so the
                        // index stays within the name table whenever that table is non-empty.
                        this.UserAttrib.Name = Singleton<RandomNameManager>.Instance.GetAllItem()[UnityEngine.Random.Range(0, Singleton<RandomNameManager>.Instance.GetAllItem().Length)].Name;
                        this.UserAttrib.Role = 1000;
                        this.UserAttrib.Level = 1;
                        this.UserAttrib.AccountLevel = 1;
                        this.UserAttrib.Gold = 2000;
                        this.UserAttrib.Gem = 500;
                        this.UserAttrib.Icon = "10男";
                        this.UserAttrib.MapPoint = 1;
                        // Base stats come from the PlayerAttrib row for role 1000 at level 1.
                        // Without that row they stay at 0.
                        PlayerAttrib playerAttrib = Singleton<PlayerAttribManager>.Instance.GetItem(this.UserAttrib.Role, this.UserAttrib.Level);
                        if (playerAttrib != null)
                        {
                            this.MainAttrib.NitrogenAcceleration = playerAttrib.NitrogenAcceleration;
                            this.MainAttrib.EnginePower = playerAttrib.EnginePower;
                            this.MainAttrib.TireGrip = playerAttrib.TireGrip;
                            this.MainAttrib.Spring = playerAttrib.Spring;
                            this.MainAttrib.MaximumSpeed = playerAttrib.MaximumSpeed;
                        }

                        // Grants the default equipment rows for role 1000. Rows with item 0 or
                        // without an ItemBase row are skipped, and each granted item copies its
                        // Equiped state from the row.
                        Singleton<DefaultPlayerEquipManager>.Instance.ForEach(1000, delegate(DefaultPlayerEquip defaultEquip)
                        {
                            if (defaultEquip.Item == 0)
                            {
                                return true;
                            }
                            ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(defaultEquip.Item);
                            if (itemBase == null)
                            {
                                return true;
                            }
                            Item item = this.BackPack.AddItem(defaultEquip.Item, defaultEquip.Number);
                            item.Attrib.Equiped = defaultEquip.Equiped;
                            return true;
                        });
                        // The new profile is saved immediately, so a restart takes the load branch
                        // even if something fails before the shared save at the end.
                        value = GlobalScript.ToHexString(GlobalScript.Serialize<PlayerData>(this.mData));
                        PlayerPrefs.SetString("PlayerData", value);
                    }
                    else
                    {
                        // The stored hex text is turned back into bytes and deserialized. Init
                        // below runs for both the new and the loaded data.
                        this.mData = GlobalScript.Deserialize<PlayerData>(GlobalScript.ToHexBytes(value));
                    }
                    this.mData.Init();
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestEquipmentCmd:
                {
                    RequestEquipmentCmd requestEquipmentCmd = request as RequestEquipmentCmd;
                    // The lookup is by base table ID, not by item ID, so with several copies the
                    // first one found is toggled.
                    Item item = this.BackPack.FindItemWithBase(requestEquipmentCmd.ID);
                    if (item == null)
                    {
                        response("找不到该物品");
                        return;
                    }
                    if (item.ItemBase.MainType != (int)EItemMain.EQUIP)
                    {
                        response("该物品并不是装备");
                        return;
                    }
                    // The level check comes before the toggle, so an item above the account level
                    // can neither be equipped nor taken off here.
                    if (item.ItemBase.Level > this.UserAttrib.AccountLevel)
                    {
                        response("等级不足");
                        return;
                    }
                    // Works as a toggle. A worn item is taken off. Otherwise the item already worn
                    // in the same sub-slot, if any, is taken off first so the new item replaces
                    // it.
                    if (item.Attrib.PlayerEquiped)
                    {
                        item.Attrib.Equiped = (int)EItemEquip.UNEQUIP;
                    }
                    else
                    {
                        Item equippedItem = this.BackPack.FindEquipItemWithSub(item.ItemBase.SubType);
                        if (equippedItem != null)
                        {
                            equippedItem.Attrib.Equiped = (int)EItemEquip.UNEQUIP;
                        }
                        item.Attrib.Equiped = (int)EItemEquip.EQUIP;
                    }
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestBuyCmd:
                {
                    RequestBuyCmd requestBuyCmd = request as RequestBuyCmd;
                    ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(requestBuyCmd.ID);
                    if (itemBase == null)
                    {
                        response("找不到表格数据");
                        return;
                    }
                    // Gold equal to the price is enough, and the check before the deduction keeps
                    // Gold from going below 0 on this path.
                    if (this.UserAttrib.Gold < itemBase.Gold)
                    {
                        response("金币不足");
                        return;
                    }
                    this.UserAttrib.Gold -= itemBase.Gold;
                    this.BackPack.AddItem(requestBuyCmd.ID, 1);
                    Window<InGameMainWnd>.ResourcesAll();
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestEquipmentCarCmd:
                {
                    RequestEquipmentCarCmd requestEquipmentCarCmd = request as RequestEquipmentCarCmd;
                    // Only ownership and main type are checked. Role then becomes the car's base
                    // ID, the same key style that PlayerAttribManager lookups use with car.Base.
                    Item car = this.BackPack.FindItemWithBase(requestEquipmentCarCmd.ID);
                    if (car == null)
                    {
                        response("没有找到该车辆");
                        return;
                    }
                    if (car.ItemBase.MainType != (int)EItemMain.CAR)
                    {
                        response("该物品并不是车辆");
                        return;
                    }
                    this.UserAttrib.Role = requestEquipmentCarCmd.ID;
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestChangeUserInfoCmd:
                {
                    RequestChangeUserInfoCmd requestChangeUserInfoCmd = request as RequestChangeUserInfoCmd;
                    // Name and Icon are stored exactly as sent, with no validation.
                    this.UserAttrib.Name = requestChangeUserInfoCmd.Name;
                    this.UserAttrib.Icon = requestChangeUserInfoCmd.Icon;
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestBestTimeCmd:
                {
                    RequestBestTimeCmd requestBestTimeCmd = request as RequestBestTimeCmd;
                    PveRecordData pveRecordData = null;
                    // A stored Time of 0 means no best time yet, so any time replaces it;
                    // otherwise only a smaller one does. With a best of 95, a new 90 is kept,
                    // while a new 100 leaves 95. A new record starts with this time, three zeroed
                    // ranks and three false flags.
                    this.PveRecords.List.TryGetValue(requestBestTimeCmd.ID, out pveRecordData);
                    if (pveRecordData != null)
                    {
                        if (pveRecordData.Time == 0 || requestBestTimeCmd.Time < pveRecordData.Time)
                        {
                            pveRecordData.Time = requestBestTimeCmd.Time;
                        }
                    }
                    else
                    {
                        pveRecordData = new PveRecordData(requestBestTimeCmd.ID, requestBestTimeCmd.Time, new int[3], new bool[3], 0);
                        this.PveRecords.List.Add(requestBestTimeCmd.ID, pveRecordData);
                    }
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestSyncLevelCmd:
                {
                    RequestSyncLevelCmd requestSyncLevelCmd = request as RequestSyncLevelCmd;
                    // Stage type and rank rewards depend on the LevelSetup row, so an unknown
                    // stage ID fails before any gold is paid.
                    LevelSetup levelSetup = Singleton<LevelSetupManager>.Instance.GetItem(requestSyncLevelCmd.ID);
                    if (levelSetup == null)
                    {
                        response("找不到表格数据");
                        return;
                    }
                    // Online PvP stages pay gold by rank from the first MixBase row, and they pay on
                    // every sync. Ranks outside 1–4 pay nothing.
                    if (levelSetup.Type == (int)ESceneType.ONLINE_PVP)
                    {
                        switch (requestSyncLevelCmd.Rank)
                        {
                            case 1:
                                this.UserAttrib.Gold += Singleton<MixBaseManager>.Instance.GetAllItem()[0].OneGold;
                                break;
                            case 2:
                                this.UserAttrib.Gold += Singleton<MixBaseManager>.Instance.GetAllItem()[0].TwoGold;
                                break;
                            case 3:
                                this.UserAttrib.Gold += Singleton<MixBaseManager>.Instance.GetAllItem()[0].ThreeGold;
                                break;
                            case 4:
                                this.UserAttrib.Gold += Singleton<MixBaseManager>.Instance.GetAllItem()[0].FourGold;
                                break;
                        }
                    }
                    // Rank 0 on a difficulty means unranked, and a lower number is better, so 2
                    // replaces 3 but 3 leaves 2. For records created in this code, Difficulty must
                    // be 0 to 2 to stay inside the three-slot array.
                    PveRecordData pveRecordData = null;
                    this.PveRecords.List.TryGetValue(requestSyncLevelCmd.ID, out pveRecordData);
                    if (pveRecordData != null)
                    {
                        if (pveRecordData.Difficulty[requestSyncLevelCmd.Difficulty] == 0 || requestSyncLevelCmd.Rank < pveRecordData.Difficulty[requestSyncLevelCmd.Difficulty])
                        {
                            pveRecordData.Difficulty[requestSyncLevelCmd.Difficulty] = requestSyncLevelCmd.Rank;
                        }
                    }
                    else
                    {
                        pveRecordData = new PveRecordData(requestSyncLevelCmd.ID, 0, new int[3], new bool[3], 0);
                        pveRecordData.Difficulty[requestSyncLevelCmd.Difficulty] = requestSyncLevelCmd.Rank;
                        this.PveRecords.List.Add(requestSyncLevelCmd.ID, pveRecordData);
                    }
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestChest:
                {
                    RequestChest requestChest = request as RequestChest;
                    // The chest price is ChestOne from the first MixBase row, and it is charged
                    // whether the player gets a new item or gold back.
                    int chestOne = Singleton<MixBaseManager>.Instance.GetAllItem()[0].ChestOne;
                    if (this.UserAttrib.Gold < chestOne)
                    {
                        response("金币不足");
                        return;
                    }
                    this.UserAttrib.Gold -= chestOne;
                    // A duplicate is not added. If any item with this base ID is already owned,
                    // the player receives that item's Decomposition gold instead of a second copy.
                    if (this.BackPack.ExistItemWithBase(requestChest.ID))
                    {
                        this.UserAttrib.Gold += Singleton<ItemBaseManager>.Instance.GetItem(requestChest.ID).Decomposition;
                    }
                    else
                    {
                        this.BackPack.AddItem(requestChest.ID, 1);
                    }
                    Window<InGameMainWnd>.ResourcesAll();
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestSynthesis:
                {
                    RequestSynthesis requestSynthesis = request as RequestSynthesis;
                    ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(requestSynthesis.ID);
                    if (itemBase == null)
                    {
                        response("找不到表格数据");
                        return;
                    }
                    // Synthesis spends Gem rather than Gold, and an amount equal to the cost is
                    // enough.
                    if (this.UserAttrib.Gem < itemBase.Synthesis)
                    {
                        response("碎片不足");
                        return;
                    }
                    this.UserAttrib.Gem -= itemBase.Synthesis;
                    this.BackPack.AddItem(requestSynthesis.ID, 1);
                    Window<InGameMainWnd>.ResourcesAll();
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestClearRewardCmd:
                {
                    RequestClearRewardCmd requestClearRewardCmd = request as RequestClearRewardCmd;
                    LevelSetup levelSetup = Singleton<LevelSetupManager>.Instance.GetItem(requestClearRewardCmd.ID);
                    if (levelSetup == null)
                    {
                        response("找不到表格数据");
                        return;
                    }
                    // The reward row is chosen by the stage's ClearReward column, not by the
                    // requested ID.
                    RewardBase rewardBase = Singleton<RewardBaseManager>.Instance.GetItem(levelSetup.ClearReward);
                    if (rewardBase == null)
                    {
                        response("找不到表格数据");
                        return;
                    }
                    PveRecordData pveRecordData = null;
                    this.PveRecords.List.TryGetValue(requestClearRewardCmd.ID, out pveRecordData);
                    if (pveRecordData == null)
                    {
                        response("找不到副本数据");
                        return;
                    }
                    // A reward can only be claimed with rank 1 on that difficulty, and only once
                    // per difficulty. The flag is set before AddRewardBase, so the save inside
                    // that method already records the claim.
                    if (pveRecordData.Difficulty[requestClearRewardCmd.Difficulty] != 1)
                    {
                        response("未达到第一名");
                        return;
                    }
                    if (pveRecordData.ClearReward[requestClearRewardCmd.Difficulty])
                    {
                        response("该关卡已领取过通过奖励");
                        return;
                    }
                    pveRecordData.ClearReward[requestClearRewardCmd.Difficulty] = true;
                    this.AddRewardBase(rewardBase);
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestLevelUp:
                {
                    RequestLevelUp requestLevelUp = request as RequestLevelUp;
                    Item car = this.BackPack.FindItemWithBase(requestLevelUp.ID);
                    if (car == null)
                    {
                        response("没有找到该车辆");
                        return;
                    }
                    if (car.ItemBase.MainType != (int)EItemMain.CAR)
                    {
                        response("该物品并不是车辆");
                        return;
                    }
                    // The cost is UseGem from the current level's row, and the cap is reached when
                    // no next-level row exists. For example, a car at level 3 whose rows stop at 3
                    // gets the max-level reply.
                    PlayerAttrib levelAttrib = Singleton<PlayerAttribManager>.Instance.GetItem(car.Base, car.Attrib.Level);
                    PlayerAttrib nextLevelAttrib = Singleton<PlayerAttribManager>.Instance.GetItem(car.Base, car.Attrib.Level + 1);
                    if (nextLevelAttrib == null)
                    {
                        response("车辆已经满级");
                        return;
                    }
                    if (this.UserAttrib.Gem < levelAttrib.UseGem)
                    {
                        response("美元不足");
                        return;
                    }
                    this.UserAttrib.Gem -= levelAttrib.UseGem;
                    // Only the car item's own level rises in this case.
                    car.Attrib.Level++;
                    Window<InGameMainWnd>.ResourcesAll();
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestClickLevelSetupCmd:
                {
                    RequestClickLevelSetupCmd requestClickLevelSetupCmd = request as RequestClickLevelSetupCmd;
                    PveRecordData pveRecordData = null;
                    // Marks the stage as clicked by setting IsNew to 1, creating a zeroed record
                    // with IsNew 1 when none exists.
                    this.PveRecords.List.TryGetValue(requestClickLevelSetupCmd.ID, out pveRecordData);
                    if (pveRecordData != null)
                    {
                        pveRecordData.IsNew = 1;
                    }
                    else
                    {
                        pveRecordData = new PveRecordData(requestClickLevelSetupCmd.ID, 0, new int[3], new bool[3], 1);
                        this.PveRecords.List.Add(requestClickLevelSetupCmd.ID, pveRecordData);
                    }
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestComplteQuestCmd:
                {
                    RequestComplteQuestCmd requestComplteQuestCmd = request as RequestComplteQuestCmd;
                    // Completing a quest records its ID once. A repeat leaves the list unchanged
                    // and still replies with success.
                    QuestInfo questInfo = this.Quests.List.Find((QuestInfo x) => x.ID == requestComplteQuestCmd.ID);
                    if (questInfo == null)
                    {
                        questInfo = new QuestInfo(requestComplteQuestCmd.ID);
                        this.Quests.List.Add(questInfo);
                    }
                    response(string.Empty);
                    break;
                }
            case EOpCode.RequestUpTalent:
                {
                    RequestUpTalent requestUpTalent = request as RequestUpTalent;
                    TalentBase talentBase = Singleton<TalentBaseManager>.Instance.GetItem(requestUpTalent.ID);
                    if (talentBase == null)
                    {
                        response("找不到表格数据");
                        return;
                    }
                    // Each account level grants one talent point, and the points left are
                    // AccountLevel minus the talents owned. At level 3 with 2 talents, 1 point is
                    // left, so a third unlock passes and a fourth has to wait for level 4.
                    if (this.mData.TalentDatas.List.Contains(talentBase.ID))
                    {
                        response("无法重复升级天赋");
                        return;
                    }
                    int talentPoints = this.mData.UserAttrib.AccountLevel - this.mData.TalentDatas.List.Count;
                    if (talentPoints <= 0)
                    {
                        response("天赋点不足");
                        return;
                    }
                    this.mData.TalentDatas.List.Add(talentBase.ID);
                    response(string.Empty);
                    break;
                }
        }
        // Successful cases, and opcodes with no matching case, reach this save; error branches
        // have already returned.
        PlayerPrefs.SetString("PlayerData", GlobalScript.ToHexString(GlobalScript.Serialize<PlayerData>(this.mData)));
    }

    /// <summary>
    /// Talent multiples are summed over all owned talents and read as thousandths. A total of 200
    /// adds 20%, so a 1000 gold reward pays 1000 + floor(1000 * 0.2) = 1200. Gem rewards get no
    /// bonus. A null reward row is ignored.
    /// </summary>
    private void AddRewardBase(RewardBase rewardBase)
    {
        if (rewardBase == null)
        {
            return;
        }
        int expMultiple = 0;
        int goldMultiple = 0;
        foreach (int talentID in this.mData.TalentDatas.List)
        {
            TalentBase talentBase = Singleton<TalentBaseManager>.Instance.GetItem(talentID);
            if (talentBase != null)
            {
                expMultiple += talentBase.RewardExpMultiple;
                goldMultiple += talentBase.RewardGoldMultiple;
            }
        }
        if (rewardBase.Gold > 0)
        {
            this.mData.UserAttrib.Gold += rewardBase.Gold + Mathf.FloorToInt(rewardBase.Gold * (goldMultiple * 0.001f));
        }
        if (rewardBase.Gem > 0)
        {
            this.mData.UserAttrib.Gem += rewardBase.Gem;
        }
        if (rewardBase.Exp > 0)
        {
            // Experience goes through AddExp, which can level up and call back into this method
            // for the level reward, so rewards can nest.
            this.AddExp(rewardBase.Exp + Mathf.FloorToInt(rewardBase.Exp * (expMultiple * 0.001f)));
        }
        // Saves after every reward, including rewards nested inside level-ups.
        PlayerPrefs.SetString("PlayerData", GlobalScript.ToHexString(GlobalScript.Serialize<PlayerData>(this.mData)));
    }

    /// <summary>
    /// If the current level has no AccountAttrib row, the experience is added but no level-up is
    /// checked. At the last level with a next row, levelling stops and the surplus experience stays
    /// above the threshold.
    /// </summary>
    private void AddExp(int value)
    {
        this.mData.UserAttrib.Exp += value;
        // Each level gained subtracts its own threshold. For example, thresholds 100 and 200 with
        // 330 experience give two level-ups with 30 left, if both next rows exist.
        AccountAttrib accountAttrib = Singleton<AccountAttribManager>.Instance.GetItem(this.mData.UserAttrib.AccountLevel);
        if (accountAttrib == null)
        {
            return;
        }
        bool leveledUp = false;
        while (this.mData.UserAttrib.Exp >= accountAttrib.Exp)
        {
            AccountAttrib nextAccountAttrib = Singleton<AccountAttribManager>.Instance.GetItem(this.mData.UserAttrib.AccountLevel + 1);
            if (nextAccountAttrib != null)
            {
                this.mData.UserAttrib.Exp -= accountAttrib.Exp;
                this.mData.UserAttrib.AccountLevel++;
                // Pays the ClearReward of the row for the level just reached. Its experience
                // re-enters AddExp through AddRewardBase before this loop continues, and the row
                // is then re-read for whatever level that nested call reached.
                this.AddRewardBase(Singleton<RewardBaseManager>.Instance.GetItem(nextAccountAttrib.ClearReward));
                accountAttrib = Singleton<AccountAttribManager>.Instance.GetItem(this.mData.UserAttrib.AccountLevel);
                leveledUp = true;
            }
            else
            {
                break;
            }
        }
        if (leveledUp)
        {
            // Opens the level-up window once per call, however many levels were gained; nested
            // calls can open it as well.
            Window<LevelUpWnd>.Open();
        }
    }
}
