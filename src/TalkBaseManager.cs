/*
 * Defines dialogue rows tied to a quest, with trigger conditions and parallel arrays of speaker
 * icons, names, left or right placement and text lines, keyed by QuestID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class TalkBase
{
    [ProtoMember(1), Description("任务ID")] public int QuestID;
    [ProtoMember(2), Description("前置任务")] public int PreQuest;
    [ProtoMember(3), Description("触发条件")] public int Condition;
    [ProtoMember(4), Description("触发场景")] public int TriggerLevel;
    [ProtoMember(5), Description("限制场景")] public int LimitLevel;
    [ProtoMember(6), Description("头像")] public string[] Icon;
    [ProtoMember(7), Description("名称")] public string[] Name;
    [ProtoMember(8), Description("居左居右")] public int[] LeftRight;
    [ProtoMember(9), Description("内容")] public string[] Text;
}

public class TalkBaseManager : TableManager<TalkBase, TalkBaseManager>
{
    /// <summary>
    /// QuestID is the key, so each quest has at most one row; a repeated QuestID is logged and the
    /// later row wins.
    /// </summary>
    public override long Key(TalkBase item)
    {
        return item.QuestID;
    }
}
