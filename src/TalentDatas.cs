using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 已学天赋, by TalentBase ID.
/// </summary>
[ProtoContract]
public class TalentDatas
{
    [ProtoMember(1)]
    public List<int> List
    {
        get;
        set;
    }

    public TalentDatas()
    {
        this.List = new List<int>();
    }
}
