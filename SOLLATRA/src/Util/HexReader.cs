using System;

namespace SOLLATRA.Util
{
    /// <summary>
    /// Encapsulates a "HexReader" type.
    /// </summary>
    public class HexReader : IDisposable
    {
        #region Internal
        private System.IO.Stream _baseStream;
        private byte[] _buffer;
        #endregion

        /// <summary>
        /// Gets the underlying base stream.
        /// </summary>
        public System.IO.Stream BaseStream
        {
            get { return _baseStream; }
        }

        /// <summary>
        /// Initializes an instance of a "HexReader" type.
        /// </summary>
        /// <param name="hexString">The hex string that has to be read.</param>
        public HexReader(string hexString)
        {
            // The whole hex string is converted to bytes once, up front, so every later read works
            // on raw bytes and never on hex characters.
            _baseStream = new System.IO.MemoryStream(HexConverter.GetBytes(hexString));
            // Each read reuses this scratch buffer, so calls on one instance must not overlap.
            // Reads take at most 4 bytes.
            _buffer = new byte[16];
        }

        /// <summary>
        /// Reads a byte from this stream.
        /// </summary>
        public byte ReadByte()
        {
            // MemoryStream.Read returns fewer bytes only at the end of the data. A short read
            // throws, but the position has still moved past whatever partial bytes were read.
            if (_baseStream.Read(_buffer, 0, 1) != 1)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToUInt8(_buffer, 0);
        }

        /// <summary>
        /// Reads 2 bytes from this stream.
        /// </summary>
        public ushort ReadUInt16()
        {
            if (_baseStream.Read(_buffer, 0, 2) != 2)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToUInt16(_buffer, 0);
        }

        /// <summary>
        /// Reads 3 bytes from this stream.
        /// </summary>
        public UInt32 ReadUInt24()
        {
            if (_baseStream.Read(_buffer, 0, 3) != 3)
                throw new System.IO.EndOfStreamException();
            // The 3-byte value is decoded by HexConverter into the low bits of a 32-bit result.
            return HexConverter.ToUInt24(_buffer, 0);
        }

        /// <summary>
        /// Reads 4 bytes from this stream.
        /// </summary>
        public UInt32 ReadUInt32()
        {
            if (_baseStream.Read(_buffer, 0, 4) != 4)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToUInt32(_buffer, 0);
        }

        /// <summary>
        /// Reads an signed byte from this stream.
        /// </summary>
        public sbyte ReadSByte()
        {
            if (_baseStream.Read(_buffer, 0, 1) != 1)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToInt8(_buffer, 0);
        }

        /// <summary>
        /// Reads an signed 2-byte word from this stream.
        /// </summary>
        public Int16 ReadInt16()
        {
            if (_baseStream.Read(_buffer, 0, 2) != 2)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToInt16(_buffer, 0);
        }

        /// <summary>
        /// Reads an signed 4-byte word from this stream.
        /// </summary>
        public Int32 ReadInt32()
        {
            if (_baseStream.Read(_buffer, 0, 4) != 4)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToInt32(_buffer, 0);
        }

        /// <summary>
        /// Reads an signed 3-byte word from this stream.
        /// </summary>
        public Int32 ReadInt24()
        {
            if (_baseStream.Read(_buffer, 0, 3) != 3)
                throw new System.IO.EndOfStreamException();
            return HexConverter.ToInt24(_buffer, 0);
        }

        #region IDisposable implementation
        /// <summary>
        /// The finalizer passes false, so the stream is disposed only through an explicit Dispose
        /// call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _baseStream.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, the finalizer will not run again.
            System.GC.SuppressFinalize(this);
        }

        ~HexReader()
        {
            Dispose(false);
        }
        #endregion
    }
}
