/*
 * Completed quests as protobuf-net contracts: Quests holds a list of QuestInfo, each carrying only
 * a quest ID.
 */
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 已完成任务
/// </summary>
[ProtoContract]
public class Quests
{
    [ProtoMember(1)]
    public List<QuestInfo> List
    {
        get;
        set;
    }

    public Quests()
    {
        // Starts empty, so a profile read back with no quests still has a non-null list.
        this.List = new List<QuestInfo>();
    }
}

[ProtoContract]
public class QuestInfo
{
    [ProtoMember(1)]
    public int ID;

    public QuestInfo()
    {
    }

    public QuestInfo(int id)
    {
        this.ID = id;
    }
}
