    /*
     * Pairs an ID with an int array of random factors; ChestRandomManager keys rows by that ID.
     */
    using ProtoBuf;
using System.ComponentModel;
using System;

    [ProtoContract()]
    public class ChestRandom
    {
        [ProtoMember(1)]
        [Description("ID")]
        public  int ID;
        /// <summary>
        /// The array length is not fixed, so code that reads it must check for null or missing
        /// entries.
        /// </summary>
        [ProtoMember(2)]
        [Description("随机因子")]
        public  int[] Random;
    }

    public class ChestRandomManager : TableManager<ChestRandom,ChestRandomManager>
    {
        public ChestRandomManager():base()
        {
        }

        public override long Key(ChestRandom item)
        {
            return item.ID;
        }
    }
