namespace ProtoBuf
{
    /// <summary>
    /// Indicates how submessages are encoded
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// Default - not length prefixed. There is no clear way to know when the
        /// message ends, so a fixed length or specified count should be used.
        /// Nested messages should use groups. Probably not a good choice
        /// for general data exchange.
        /// </summary>
        None,
        /// <summary>
        /// Base-128 variant encoding, as per google's protocol-buffers. This
        /// is well tested and is a good choice for most scenarios. Not compatible
        /// with base-128 encoding used by "v1" protobuf-net.
        /// </summary>
        Base128,
        /// <summary>
        /// Fixed-length 4 byte little-endian encoding. Useful for compatibility
        /// with external systems that require this - otherwise a sub-optimal
        /// encoding.
        /// </summary>
        Fixed32,
        /// <summary>
        /// Fixed-length 4 byte big-endian encoding. Useful for compatibility
        /// with external systems that require this - otherwise a sub-optimal
        /// encoding.
        /// </summary>
        Fixed32BigEndian,
    }
}
