/*
 * Defines skill rows with a name, icon, description, effect and duration, and looks skills up by
 * ID.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract]
public class SkillBase
{
    [ProtoMember(1), Description("ID")] public int ID;
    [ProtoMember(2), Description("介绍")] public string Name;
    [ProtoMember(3), Description("图标")] public string Icon;
    [ProtoMember(4), Description("描述说明")] public string Desc;
    [ProtoMember(5), Description("特效")] public string Effect;
    [ProtoMember(6), Description("持续时间")] public int Time;
}

public class SkillBaseManager : TableManager<SkillBase, SkillBaseManager>
{
    /// <summary>
    /// ID is used directly as the key, so GetItem(id) finds the skill, or returns null.
    /// </summary>
    public override long Key(SkillBase item)
    {
        return item.ID;
    }
}
