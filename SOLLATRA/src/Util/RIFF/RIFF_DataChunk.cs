using System;
using System.IO;

namespace SOLLATRA.Util.RIFF
{
    /// <summary>
    /// A RIFF "data" chunk: its four-byte ID, then the 32-bit size of its content, then the
    /// content.
    /// </summary>
    public abstract class RIFF_DataChunk
    {
        private static readonly byte[] _chunkID = System.Text.Encoding.ASCII.GetBytes("data");

        /// <summary>
        /// The four ASCII bytes "data", written as they are.
        /// </summary>
        public byte[] ChunkID
        {
            get { return (byte[])_chunkID.Clone(); }
        }

        /// <summary>
        /// Size in bytes of the content that follows the chunk header.
        /// </summary>
        public abstract UInt32 GetContentSize();

        /// <summary>
        /// Writes the chunk header and content to the stream.
        /// </summary>
        public abstract void Write(Stream stream);
    }
}
