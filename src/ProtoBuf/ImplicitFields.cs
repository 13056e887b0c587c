namespace ProtoBuf
{
    /// <summary>
    /// Defines the member-search behaviour if ProtoIncludeAttribute is omitted.
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// Exclude all fields.
        /// </summary>
        None,
        /// <summary>
        /// Include all public fields automatically; [ProtoIgnore] can be used to suppress a specific member.
        /// </summary>
        AllPublic,
        /// <summary>
        /// Include all fields automatically (public or private); [ProtoIgnore] can be used to suppress a specific member.
        /// </summary>
        AllFields
    }
}
