    /*
     * Describes one default equipment entry for a role: an index, an item, an equipped flag held
     * as an int, and a count. No manager or key is declared here.
     */
    using ProtoBuf;
using System.ComponentModel;
using System;

    [ProtoContract()]
    public class DefaultPlayerEquip
    {
        [ProtoMember(1)]
        [Description("职业ID")]
        public  int Role;
        [ProtoMember(2)]
        [Description("索引")]
        public  int Index;
        [ProtoMember(3)]
        [Description("获得")]
        public  int Item;
        [ProtoMember(4)]
        [Description("是否装备")]
        public  int Equiped;
        [ProtoMember(5)]
        [Description("获得数量")]
        public  int Number;
    }
