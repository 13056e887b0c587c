/*
 * Time span units from Days to Ticks, numbered zero to five; MinMax is fifteen.
 */
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

namespace ProtoBuf
{
    internal enum TimeSpanScale
    {
        Days,
        Hours,
        Minutes,
        Seconds,
        Milliseconds,
        Ticks,
        MinMax = 0xF
    }
}
