    using ProtoBuf;
using System.ComponentModel;

    /// <summary>
    /// The ProtoMember numbers identify each field in the stored binary data. Changing them breaks
    /// reading existing tables.
    /// </summary>
    [ProtoContract()]
    public class AccountAttrib
    {
        [ProtoMember(1)]
        [Description("职业ID")]
        public  int ID;
        [ProtoMember(2)]
        [Description("经验")]
        public  int Exp;
        [ProtoMember(3)]
        [Description("通关奖励")]
        public  int ClearReward;
    }

    public class AccountAttribManager : TableManager<AccountAttrib,AccountAttribManager>
    {
        public AccountAttribManager():base()
        {
        }

        /// <summary>
        /// Rows are looked up by account level, which the ID column holds.
        /// </summary>
        public override long Key(AccountAttrib item)
        {
            return item.ID;
        }
    }
