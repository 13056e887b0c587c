    /*
     * Holds one chapter row: its number, name, a star requirement and an array of rotation values,
     * keyed by ID through ChapterBaseManager.
     */
    using ProtoBuf;
using System.ComponentModel;

    [ProtoContract()]
    public class ChapterBase
    {
        [ProtoMember(1)]
        [Description("章节编号")]
        public  int ID;
        [ProtoMember(2)]
        [Description("章节名称")]
        public  string Name;
        [ProtoMember(3)]
        [Description("解锁星级需求")]
        public  int Stars;
        /// <summary>
        /// Being an array, this column can hold any count of values; protobuf-net gives back null
        /// rather than an empty array when none were stored.
        /// </summary>
        [ProtoMember(4)]
        [Description("旋转坐标")]
        public  int[] Rotation;
    }

    public class ChapterBaseManager : TableManager<ChapterBase,ChapterBaseManager>
    {
        public ChapterBaseManager():base()
        {
        }

        public override long Key(ChapterBase item)
        {
            return item.ID;
        }
    }
