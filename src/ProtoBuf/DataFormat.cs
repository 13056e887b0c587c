using ProtoBuf.Meta;
using ProtoBuf.Serializers;

namespace ProtoBuf
{
    ///<summary>Indicates the encoding used to represent an integer, which can impact on how it is decoded.</summary>
    public enum DataFormat
    {
        /// <summary>
        /// Default encoding based on the definition type
        /// </summary>
        Default,
        /// <summary>
        /// Google's "ZigZag" encoding, which is efficient for signed integers
        /// </summary>
        ZigZag,
        /// <summary>
        /// Two's-complement encoding, which is fast across the board except for negative numbers (which are very high)
        /// </summary>
        TwosComplement,
        /// <summary>
        /// Fixed-length encoding; efficient if the value is usually a long way from zero
        /// </summary>
        FixedSize,
        /// <summary>
        /// Indicates that a Group (rather than string length) terminates the message
        /// </summary>
        Group,
    }
}
