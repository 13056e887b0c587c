using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 副本记录, keyed by LevelSetup ID.
/// </summary>
[ProtoContract]
public class PveRecords
{
    [ProtoMember(1)]
    public Dictionary<int, PveRecordData> List
    {
        get;
        set;
    }

    public PveRecords()
    {
        this.List = new Dictionary<int, PveRecordData>();
    }
}

/// <summary>
/// Difficulty holds the best rank and ClearReward the paid flag, one slot per EGameDifficulty.
/// </summary>
[ProtoContract]
public class PveRecordData
{
    [ProtoMember(1)]
    public int ID;

    [ProtoMember(2)]
    public int Time;

    [ProtoMember(3)]
    public int[] Difficulty;

    [ProtoMember(4)]
    public bool[] ClearReward;

    [ProtoMember(5)]
    public int IsNew;

    // Leaves the arrays null: protobuf-net appends to an array that is already filled.
    public PveRecordData()
    {
    }

    public PveRecordData(int id, int time, int[] difficulty, bool[] clearReward, int isNew)
    {
        this.ID = id;
        this.Time = time;
        this.Difficulty = difficulty;
        this.ClearReward = clearReward;
        this.IsNew = isNew;
    }
}
