    /*
     * Defines one buff row that protobuf-net serializes by field number. Text columns name the
     * action and effects to use, and int columns hold type, timing, multiply and add values and an
     * override setting. BuffBaseManager keys each row by its ID.
     */
    using ProtoBuf;
using System.ComponentModel;
using System;

    [ProtoContract()]
    public class BuffBase
    {
        /// <summary>
        /// The ProtoMember numbers, not the field names or their order, identify each column in
        /// serialized data, so renumbering a field stops existing tables from reading correctly.
        /// </summary>
        [ProtoMember(1)]
        [Description("ID")]
        public  int ID;
        [ProtoMember(2)]
        [Description("描述")]
        public  string Desc;
        [ProtoMember(3)]
        [Description("类型")]
        public  int Type;
        [ProtoMember(4)]
        [Description("维持时间")]
        public  int Time;
        [ProtoMember(5)]
        [Description("起效间隔")]
        public  int Delta;
        [ProtoMember(6)]
        [Description("属性效果")]
        public  string AttribEffect;
        [ProtoMember(7)]
        [Description("数值相乘")]
        public  int Multipy;
        [ProtoMember(8)]
        [Description("数值相加")]
        public  int Add;
        [ProtoMember(9)]
        [Description("初始动作")]
        public  string UnitAction;
        [ProtoMember(10)]
        [Description("触发特效")]
        public  string Effect;
        [ProtoMember(11)]
        [Description("持续特效")]
        public  string KeepEffect;
        [ProtoMember(12)]
        [Description("完结特效")]
        public  string EndEffect;
        [ProtoMember(13)]
        [Description("覆盖")]
        public  int Override;
    }

    public class BuffBaseManager : TableManager<BuffBase,BuffBaseManager>
    {
        public BuffBaseManager():base()
        {
        }

        /// <summary>
        /// Widens the int ID to long, so ID 1001 gives key 1001 and two rows with the same ID get
        /// the same key.
        /// </summary>
        public override long Key(BuffBase item)
        {
            return item.ID;
        }
    }
