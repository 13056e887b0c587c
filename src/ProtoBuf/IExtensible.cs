using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// Indicates that the implementing type has &quot;extension&quot; data.
    /// </summary>
    public interface IExtensible
    {
        /// <summary>
        /// Retrieves the <see cref="IExtension"/> instance for this instance.
        /// </summary>
        /// <param name="createIfMissing">Should a new instance be created if it is not
        /// already present?</param>
        /// <returns>An instance of <see cref="IExtension"/> associated with this instance.</returns>
        IExtension GetExtensionObject(bool createIfMissing);
    }

    /// <summary>
    /// Provides access to the underlying buffers used by extension storage.
    /// The interface should not be used by user-code directly, since the
    /// scope of a buffer should not be publicly exposed.
    /// 
    /// If the length of the buffer returned by GetBuffer() is greater than
    /// the value returned by GetLength(), the array should be assumed to be
    /// over-sized; data beyond the indicated length is *undefined*.
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Requests a stream into which new data can be appended; the length of
        /// the stream defines the current length of the confirmed data.
        /// </summary>
        Stream BeginAppend();
        /// <summary>
        /// Ends appending; the stream will be released / disposed / flushed.
        /// </summary>
        void EndAppend(Stream stream, bool commit);
        /// <summary>
        /// Requests a stream containnig all the current confirmed data; the length of the
        /// stream defines the current length of the confirmed data.
        /// </summary>
        Stream BeginQuery();
        /// <summary>
        /// Ends a query; the stream will be released / disposed
        /// </summary>
        void EndQuery(Stream stream);
        /// <summary>
        /// Obtains the length of the data stored
        /// </summary>
        int GetLength();
    }
}
