/// <summary>
/// A request to PlayerDataManager.Register; each kind carries the values its case reads.
/// </summary>
public class RequestCmd
{
}

// 进入游戏: loads the saved profile or creates one
public class RequestInGameCmd : RequestCmd
{
}

// 装备 (toggle) the backpack item of base ID
public class RequestEquipmentCmd : RequestCmd
{
    public int ID;

    public RequestEquipmentCmd(int id)
    {
        this.ID = id;
    }
}

// 换车: the car of base ID
public class RequestEquipmentCarCmd : RequestCmd
{
    public int ID;

    public RequestEquipmentCarCmd(int id)
    {
        this.ID = id;
    }
}

// 购买 the item of base ID
public class RequestBuyCmd : RequestCmd
{
    public int ID;

    public RequestBuyCmd(int id)
    {
        this.ID = id;
    }
}

// 修改名字和头像
public class RequestChangeUserInfoCmd : RequestCmd
{
    public string Name;
    public string Icon;

    public RequestChangeUserInfoCmd(string name, string icon)
    {
        this.Name = name;
        this.Icon = icon;
    }
}

// 最佳时间 of stage ID
public class RequestBestTimeCmd : RequestCmd
{
    public int ID;
    public int Time;

    public RequestBestTimeCmd(int id, int time)
    {
        this.ID = id;
        this.Time = time;
    }
}

// 同步关卡名次
public class RequestSyncLevelCmd : RequestCmd
{
    public int ID;
    public int Rank;
    public int Difficulty;

    public RequestSyncLevelCmd(int id, int rank, int difficulty)
    {
        this.ID = id;
        this.Rank = rank;
        this.Difficulty = difficulty;
    }
}

// 开宝箱: the drawn item base ID
public class RequestChest : RequestCmd
{
    public int ID;

    public RequestChest(int id)
    {
        this.ID = id;
    }
}

// 合成 the item of base ID
public class RequestSynthesis : RequestCmd
{
    public int ID;

    public RequestSynthesis(int id)
    {
        this.ID = id;
    }
}

// 领取通关奖励
public class RequestClearRewardCmd : RequestCmd
{
    public int ID;
    public int Difficulty;

    public RequestClearRewardCmd(int id, int difficulty)
    {
        this.ID = id;
        this.Difficulty = difficulty;
    }
}

// 车辆升级: the car of base ID
public class RequestLevelUp : RequestCmd
{
    public int ID;

    public RequestLevelUp(int id)
    {
        this.ID = id;
    }
}

// 点击关卡
public class RequestClickLevelSetupCmd : RequestCmd
{
    public int ID;

    public RequestClickLevelSetupCmd(int id)
    {
        this.ID = id;
    }
}

// 完成任务
public class RequestComplteQuestCmd : RequestCmd
{
    public int ID;

    public RequestComplteQuestCmd(int id)
    {
        this.ID = id;
    }
}

// 升级天赋
public class RequestUpTalent : RequestCmd
{
    public int ID;

    public RequestUpTalent(int id)
    {
        this.ID = id;
    }
}
