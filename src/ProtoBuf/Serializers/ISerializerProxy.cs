namespace ProtoBuf.Serializers
{
    /// <summary>
    /// Exposes the serializer a proxy wraps.
    /// </summary>
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
