/*
 * Aggregates the saved parts of a player (user and boosted attributes, packages, PvE records,
 * quests and talents) into one protobuf contract with tags 1 to 6. Each getter creates its part on
 * first read when the field is null, so no getter returns null, even after loading data that lacks
 * a member. Setters store the value as given, including null, and the next get replaces that null
 * with a fresh default. Init only prepares the packages and has to follow loading.
 */
using ProtoBuf;

/// <summary>
/// 玩家数据类
/// </summary>
[ProtoContract]
public class PlayerData
{
    private UserAttrib mUserAttrib;
    private MainAttrib mMainAttrib;
    private Packages mPackages;
    private PveRecords mPveRecords;
    private Quests mQuests;
    private TalentDatas mTalentDatas;
    
    [ProtoMember(1)]
    public UserAttrib UserAttrib
    {
        get
        {
            if (this.mUserAttrib == null)
            {
                this.mUserAttrib = new UserAttrib();
            }
            return this.mUserAttrib;
        }
        set
        {
            this.mUserAttrib = value;
        }
    }

    [ProtoMember(2)]
    public MainAttrib MainAttrib
    {
        get
        {
            if (this.mMainAttrib == null)
            {
                this.mMainAttrib = new MainAttrib();
            }
            return this.mMainAttrib;
        }
        set
        {
            this.mMainAttrib = value;
        }
    }

    [ProtoMember(3)]
    public Packages Packages
    {
        get
        {
            if (this.mPackages == null)
            {
                this.mPackages = new Packages();
            }
            return this.mPackages;
        }
        set
        {
            this.mPackages = value;
        }
    }

    [ProtoMember(4)]
    public PveRecords PveRecords
    {
        get
        {
            if (this.mPveRecords == null)
            {
                this.mPveRecords = new PveRecords();
            }
            return this.mPveRecords;
        }
        set
        {
            this.mPveRecords = value;
        }
    }

    [ProtoMember(5)]
    public Quests Quests
    {
        get
        {
            if (this.mQuests == null)
            {
                this.mQuests = new Quests();
            }
            return this.mQuests;
        }
        set
        {
            this.mQuests = value;
        }
    }

    [ProtoMember(6)]
    public TalentDatas TalentDatas
    {
        get
        {
            if (this.mTalentDatas == null)
            {
                this.mTalentDatas = new TalentDatas();
            }
            return this.mTalentDatas;
        }
        set
        {
            this.mTalentDatas = value;
        }
    }

    /// <summary>
    /// Reading Packages here creates an empty set if none was loaded, so the backpack's items are
    /// initialized without a null dereference.
    /// </summary>
    public void Init()
    {
        this.Packages.Init();
    }
}
