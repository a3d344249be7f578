using System;
using System.Text;
using System.IO;

namespace SOLLATRA.Util.RIFF
{
    /// <summary>
    /// Encapsulates a "RIFF_FileBufferedWaveDataChunk" type.
    /// </summary>
    /// <remarks>
    /// Data is prospectively buffered into a temporary file rather than into
    /// memory. Only after the complete number of samples are known (or the file
    /// is written and we are forced to compute the number of samples in the file while
    /// writing it) can the header size be calculated.
    /// </remarks>
    public class RIFF_FileBufferedWaveDataChunk : RIFF_DataChunk, IDisposable
    {
        #region Internal
        private Guid _bufGUID;
        private uint _nSamples;
        private BinaryWriter _bufWriter;

        private void _removeTempFile()
        {
            // The temp file is named by this instance's GUID in the current working directory, so
            // each chunk has its own buffer file.
            if (File.Exists(_bufGUID.ToString() + ".tmp"))
                File.Delete(_bufGUID.ToString() + ".tmp");
        }
        #endregion

        private bool _isOpen;

        /// <summary>
        /// Gets the IsOpen property.
        /// </summary>
        public bool IsOpen
        {
            get => _isOpen;
            private set => _isOpen = value;
        }

        private ushort _sampleDepth;

        /// <summary>
        /// Gets the sample depth specified in the Ctor.
        /// </summary>
        public ushort SampleDepth
        {
            get => _sampleDepth;
            private set => _sampleDepth = value;
        }

        /// <summary>
        /// Iniitalizes an instance of a "RIFF_FileBufferedWaveDataChunk" type.
        /// </summary>
        /// <param name="sampleDepth"></param>
        public RIFF_FileBufferedWaveDataChunk(UInt16 sampleDepth)
            : base()
        {
            this.SampleDepth = sampleDepth;
            this.IsOpen = false;
            this._bufGUID = Guid.NewGuid();
            this._nSamples = 0;
            this._bufWriter = null;
        }

        #region RIFF_Chunk implementation

        public override UInt32 GetContentSize()
        {
            // Uses integer division of the depth. Example: 1,000 samples at 16 bits give 2,000
            // bytes. A depth below 8 gives a size of 0.
            return (uint)(_nSamples * (SampleDepth / 8));
        }

        public override void Write(System.IO.Stream stream)
        {
            _throwIfDisposed();

            // While sample submission is open, the writer still holds the temp file.
            if (IsOpen)
                throw new InvalidOperationException("Call to Write during Sample Submission is Not Allowed.");

            // Open the file that we used to spool the samples into during
            // sample submission..
            // The temp file is kept, so Write can be called again. If BeginSamples was never
            // called, opening it throws FileNotFoundException.
            using BinaryReader bSamples = new BinaryReader(new FileStream(_bufGUID.ToString() + ".tmp", FileMode.Open));
            // leaveOpen is true, so disposing bOutput flushes it but leaves the caller's stream
            // open.
            BinaryWriter bOutput = new BinaryWriter(stream, System.Text.Encoding.Default, true);

            bOutput.Write(ChunkID); // write our Chunk ID..
            // The size comes from the sample count, not from the temp file length.
            bOutput.Write(GetContentSize()); // write our Chunk Size..

            int nTotalBytes = 0;
            byte[] readBuf = new byte[1024];
            int nBytes = 0;
            // Copies the temp file in 1 KB blocks until Read returns 0.
            while ((nBytes = bSamples.Read(readBuf, 0, 1024)) != 0)
            {
                nTotalBytes += nBytes;
                bOutput.Write(readBuf, 0, nBytes);
            }

            bOutput.Dispose();
        }
        #endregion

        #region Sample Submission Methods

        /// <summary>
        /// Starts sample submission. After this you can't call
        /// Write until you call CommitSamples or DiscardSamples.
        /// </summary>
        public void BeginSamples()
        {
            _throwIfDisposed();

            if (IsOpen)
            {
                throw new System.InvalidOperationException("Duplicate Call to RIFF_FileBufferedWaveDataChunk.BeginSamples.");
            }

            // FileMode.Create truncates the file, so a new Begin/Commit cycle replaces earlier
            // samples instead of appending.
            _nSamples = 0;
            _bufWriter = new BinaryWriter(new FileStream(_bufGUID.ToString() + ".tmp", FileMode.Create));
            IsOpen = true;
        }

        /// <summary>
        /// Commits the samples written into this chunk so far, i.e.,
        /// flushes and closes the temporary buffer file.
        /// </summary>
        public void CommitSamples()
        {
            _throwIfDisposed();

            if (!IsOpen)
                throw new InvalidOperationException("Call to CommitSamples without call to BeginSamples.");

            // Flushing before disposal makes sure all samples are on disk before Write reopens the
            // file.
            _bufWriter.Flush();
            _bufWriter.Dispose();
            IsOpen = false;
        }

        /// <summary>
        /// Discards the samples in this job so far.
        /// </summary>
        public void DiscardSamples()
        {
            _throwIfDisposed();

            if (!IsOpen)
                throw new InvalidOperationException("Call to DiscardSamples without call to BeginSamples.");

            // No flush is needed because the file is deleted right after.
            _bufWriter.Dispose();
            IsOpen = false;

            _removeTempFile();
        }

        /// <summary>
        /// Writes one byte/8-bit (unsigned) sample to the chunk.
        /// </summary>
        /// <param name="sample"></param>
        public void WriteSample(byte sample)
        {
            _throwIfDisposed();

            if (!IsOpen)
                throw new InvalidOperationException("Call to WriteSample without call to BeginSamples");

            // The single-sample overloads require the exact depth: 8-bit unsigned or 16-bit
            // signed, the latter written little-endian by BinaryWriter.
            if (SampleDepth != 8)
                throw new InvalidOperationException("Invalid Sample Depth");

            _bufWriter.Write(sample);
            _nSamples++;
        }

        /// <summary>
        /// Writes one 16-bit (signed) sample to the chunk.
        /// </summary>
        /// <param name="sample"></param>
        public void WriteSample(Int16 sample)
        {
            _throwIfDisposed();

            if (!IsOpen)
                throw new InvalidOperationException("Call to WriteSample without call to BeginSamples");

            if (SampleDepth != 16)
                throw new InvalidOperationException("Invalid Sample Depth");

            _bufWriter.Write(sample);
            _nSamples++;
        }

        /// <summary>
        /// Writes multiple samples to the chunk. If the buffer is 8-bit then each
        /// array element is a sample. If the chunk is 16-bit then each pair of
        /// array elements is a sample, in little endian order.
        /// </summary>
        /// <param name="samples">An array of bytes holding the samples.</param>
        public void WriteSamples(byte[] samples)
        {
            _throwIfDisposed();

            if (!IsOpen)
                throw new InvalidOperationException("Call to CommitSamples without call to BeginSamples.");

            // A partial trailing sample is rejected; for example, 7 bytes at 16 bits. A depth
            // below 8 divides by zero here.
            if (samples.Length % (SampleDepth / 8) != 0)
                throw new InvalidOperationException("Bad Sample Array Length");

            int nSamples = samples.Length / (SampleDepth / 8);
            _bufWriter.Write(samples);
            _nSamples += (uint)nSamples;
        }
        #endregion

        protected void _throwIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException("RIFF_FileBufferedWaveDataChunk");
        }

        private bool _isDisposed;

        public bool IsDisposed
        {
            get => _isDisposed;
            protected set => _isDisposed = value;
        }

        #region IDisposable Implementation
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    // An open buffer is discarded, and a committed one is deleted. The finalizer
                    // path skips both, so only an explicit Dispose removes the temp file.
                    if (IsOpen)
                    {
                        this.DiscardSamples();
                    }
                    else
                    {
                        _removeTempFile();
                    }
                }
                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RIFF_FileBufferedWaveDataChunk()
        {
            Dispose(false);
        }
        #endregion
    }
}
