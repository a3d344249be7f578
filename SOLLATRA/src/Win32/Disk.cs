using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;

using SOLLATRA.Win32.DeviceIO;
using FileAccess = SOLLATRA.Win32.FileIO.FileAccess;
using FileAttributes = SOLLATRA.Win32.FileIO.FileAttributes;
using FileShare = SOLLATRA.Win32.FileIO.FileShare;
using CreationDisposition = SOLLATRA.Win32.FileIO.CreationDisposition;
using SOLLATRA.Util;
using SOLLATRA.Util.Tracing;
using SOLLATRA.Win32.FileIO;

namespace SOLLATRA.Win32
{
    public class Disk : IDisposable, ITraceable
    {
        /// <summary>
        /// Page size in bytes. With NoBuffering set in TryOpen, every seek and transfer must be
        /// sector aligned. A whole 64 KB page is aligned whenever the sector size divides 65536.
        /// </summary>
        private const int DRIVE_PAGEBUFFER_SIZE = 65536;
        public static TraceManager DriveTraceManager;
        #region Internal Operations

        #region Error State

        private bool _bufferFromFailure = false;
        private bool _flushToFailure = false;
        private bool _openFailure = false;
        public bool HasError {
            get { return (_bufferFromFailure || _flushToFailure || _openFailure); }
        }

        public int ErrorCode { get; protected set; } = 0;

        

        #endregion
        #region Buffer

        private MemBuffer _pageBuffer;

        private uint _curPageIdx;
        /// <summary>
        /// First sector held by the current page. With 512-byte sectors, page 3 starts at
        /// 3*65536/512 = sector 384.
        /// </summary>
        private ulong _firstSectorInPage { get { return (_curPageIdx * DRIVE_PAGEBUFFER_SIZE) / _sectorSize; } }
        /// <summary>
        /// Last sector held by the current page. With 512-byte sectors, page 3 ends at 4*65536/512
        /// - 1 = sector 511.
        /// </summary>
        private ulong _lastSectorInPage { get { return ((_curPageIdx + 1) * DRIVE_PAGEBUFFER_SIZE) / _sectorSize - 1; } }

        private bool _needsFlush;

        private bool _isInPage(ulong sectorIdx)
        {
            return _pageContaining(sectorIdx) == _curPageIdx;
        }

        private uint _pageContaining(ulong sectorIdx)
        {
            // Maps a sector to its page by byte offset. With 512-byte sectors, sector 1000 is at
            // byte 512000, and 512000/65536 = page 7.
            return (uint)((sectorIdx * _sectorSize)/DRIVE_PAGEBUFFER_SIZE);
        }

        /// <summary>
        /// Returns the sector's byte offset inside the page buffer, or -1 when the sector lies
        /// outside the current page.
        /// </summary>
        private int _locateSector(ulong sectorIdx)
        {
            if (!_isInPage(sectorIdx))
                return -1;

            // Counts the sectors that come before the current page. For page 7 with 512-byte
            // sectors this is 896, so sector 1000 is slot 104 and its byte offset is 104*512 =
            // 53248.
            ulong sectorsSkipped = ((_curPageIdx * DRIVE_PAGEBUFFER_SIZE) / _sectorSize);
            ulong secIdxInBuffer = (uint)(sectorIdx - sectorsSkipped);

            return (int)(secIdxInBuffer * _sectorSize);
        }

        unsafe private bool _bufferFrom(uint pageIdx)
        {

            Tracer.TraceIndentBlockStart("Attempting BufferFrom: pageIdx={0}", pageIdx);

            bool ret = false;
            long result;

            // The offset is widened to long before multiplying, so pages beyond 4 GB do not wrap
            // around in uint arithmetic.
            if (!Win32.FileIO.NativeMethods.SeekFile(_hDrive, pageIdx * (long)DRIVE_PAGEBUFFER_SIZE, out result, FileSeekMethod.FileBegin))
            {
                ErrorCode = (Marshal.GetLastWin32Error());
                Tracer.TraceIndentBlockEnd("BufferFrom Failed: Seek Failed-Error {0} (0x{0:X})", ErrorCode);
            }
            else
            {
                // The page index changes as soon as the seek succeeds, before the read is
                // attempted.
                _curPageIdx = pageIdx;

                uint bytesRead;

                if (((!Win32.FileIO.NativeMethods.ReadFile(_hDrive, _pageBuffer, DRIVE_PAGEBUFFER_SIZE, out bytesRead, null))))
                {
                    ErrorCode = (Marshal.GetLastWin32Error());
                    Tracer.TraceIndentBlockEnd("BufferFrom Failed: ReadFile Failed-Error {0} (0x{0:X})", ErrorCode);
                }
                else
                {
                    // A read that succeeds but returns zero bytes is treated as a failure, for
                    // example at the end of the volume.
                    if (bytesRead != 0)
                    {
                        Tracer.TraceIndentBlockEnd("BufferFrom Succeded: Read {0} bytes", bytesRead);
                        ret = true;
                    }
                    else
                    {
                        Tracer.TraceIndentBlockEnd("BufferFrom Failed: ReadFile Success, but no bytes read.");
                    }
                }
            }

            // When this flag is set, HasError blocks AccessSector and StreamSector. Only a later
            // successful _bufferFrom clears it.
            _bufferFromFailure = !ret;

            return ret;
        }

        unsafe private bool _flushTo(uint pageIdx)
        {

            Tracer.TraceIndentBlockStart("Attempting FlushTo: pageIdx={0}", pageIdx);

            bool ret = false;
            long result;

            if (!Win32.FileIO.NativeMethods.SeekFile(_hDrive, pageIdx * (long)DRIVE_PAGEBUFFER_SIZE, out result, FileSeekMethod.FileBegin))
            {
                ErrorCode = (Marshal.GetLastWin32Error());
                Tracer.TraceIndentBlockEnd("FlusthTo Failed: Seek Failed-Error {0} (0x{0:x})", ErrorCode);
            }
            else
            {

                uint bytesWrote;
                if (!Win32.FileIO.NativeMethods.WriteFile(_hDrive, _pageBuffer, DRIVE_PAGEBUFFER_SIZE, out bytesWrote, null))
                {
                    ErrorCode = (Marshal.GetLastWin32Error());
                    Tracer.TraceIndentBlockEnd("FlushTo Failed: Write Failed-Error {0} (0x{0:X})", ErrorCode);
                }
                else
                {
                    if (bytesWrote != 0)
                    {
                        Tracer.TraceIndentBlockEnd("FlushTo Succeded: Wrote {0} bytes", bytesWrote);
                        ret = true;
                    }
                    else
                    {
                        Tracer.TraceIndentBlockEnd("FlushTo Failed: WriteFile Success, but no bytes written.");
                    }
                }
            }

            // When this flag is set, HasError blocks further access, in the same way as for
            // _bufferFrom.
            _flushToFailure = !ret;

            // The page stays marked dirty when the write fails, so its changes are not considered
            // saved.
            if(ret)
                _needsFlush = false;

            return ret;
        }

        /// <summary>
        /// Writes the whole current page back to disk, whether or not anything in it changed.
        /// </summary>
        public bool Flush()
        {

            return _flushTo(_curPageIdx);

        }

        #endregion
        #region Device Information



        public DiskInfo Info { get; protected set; }

        private uint _sectorSize { get { return Info.BytesPerSector; } }

        /// <summary>
        /// Returns a view over one sector of the shared page buffer, or null on any failure. Moving
        /// to another page refills the same memory, so accessors obtained earlier then show
        /// different sectors.
        /// </summary>
        public UnmanagedMemoryAccessor AccessSector(ulong sectorIdx, System.IO.FileAccess method = System.IO.FileAccess.Read)
        {
            _throwIfDisposed();

            UnmanagedMemoryAccessor ret = null;

            bool success = true;

            Tracer.TraceIndentBlockStart("Accesing; Arguments: sectorIdx={0} method={1}", sectorIdx, method.ToString());
            // Non-short-circuit &: both operands are evaluated, and neither has side effects.
            if (!HasError & IsOpen)
            {
                Tracer.TraceIndentBlockStart("Prepping...");

                if (!_isInPage(sectorIdx))
                {
                    Tracer.Trace("Buffer Miss! ");
                    // The dirty page has to be written back before the buffer is refilled,
                    // otherwise the changes would be overwritten by the read.
                    if (_needsFlush)
                    {
                        Tracer.TraceIndentBlockStart("Flush Required");
                        if (!Flush())
                        {
                            Tracer.TraceIndentBlockEnd("Flush Error!");
                            success = false;
                        }
                        else
                        {
                            Tracer.TraceIndentBlockEnd("Flush Complete. Continuing...");
                        }
                    }
                    if (success)
                    {
                        Tracer.Trace("Buffering new data (pageIdx={0})", _pageContaining(sectorIdx));

                        if (!_bufferFrom(_pageContaining(sectorIdx)))
                        {
                            Tracer.Trace("Buffering Failed!");
                            success = false;
                        }
                        else
                        {
                            Tracer.Trace("Buffering Complete. Continuing...");
                        }
                    }
                }
                if (success)
                {

                    Tracer.TraceIndentBlockEnd("Preperation Complete!");

                    Tracer.TraceSingleLineBlockStart("Generating Accessor...");

                    // The page is marked dirty when write access is granted, not when data is
                    // actually written. Any write-capable access therefore causes the page to be
                    // flushed on the next buffer miss or on close.
                    if (method.HasFlag(System.IO.FileAccess.Write))
                    {
                        _needsFlush = true;
                    }

                    int start;
                    if ((start = _locateSector(sectorIdx)) >= 0)
                    {
                        // The length is one sector, so callers cannot reach neighbouring sectors
                        // through this accessor.
                        ret = new UnmanagedMemoryAccessor(_pageBuffer, start, _sectorSize, method);
                        Tracer.TraceSingleLineBlockEnd("Succcess");
                    }
                    else
                    {
                        Tracer.TraceSingleLineBlockEnd("Failed: Location is not in buffer. VERY STRANGE");
                    }

                }
                else
                {
                    Tracer.TraceIndentBlockEnd("Preperation Failure! Access Aborted.");
                }
            }
            else
            {
                Tracer.TraceIndentBlockEnd("Access Failure: Drive is in Errored state.");
            }
            Tracer.TraceIndentBlockEnd("Access Complete.");
            return ret;
        }
        /// <summary>
        /// Same steps as AccessSector, but returns a stream over the sector instead of an accessor.
        /// </summary>
        [GitHubIssueReference("SOLLATRALib", "master", 9)]
        public UnmanagedMemoryStream StreamSector(ulong sectorIdx, System.IO.FileAccess method = System.IO.FileAccess.Read)
        {
            _throwIfDisposed();

            UnmanagedMemoryStream ret = null;

            bool success = true;
            Tracer.TraceIndentBlockStart("Accesing; Arguments: sectorIdx={0} method={1}", sectorIdx, method.ToString());
            if (!HasError & IsOpen)
            {
                Tracer.TraceIndentBlockStart("Prepping...");

                // A miss triggers the same flush-then-read sequence as in AccessSector.
                if (!_isInPage(sectorIdx))
                {
                    Tracer.Trace("Buffer Miss! ");
                    if (_needsFlush)
                    {
                        Tracer.TraceIndentBlockStart("Flush Required");
                        if (!Flush())
                        {
                            Tracer.TraceIndentBlockEnd("Flush Error!");
                            success = false;
                        }
                        else
                        {
                            Tracer.TraceIndentBlockEnd("Flush Complete. Continuing...");
                        }
                    }
                    if (success)
                    {
                        Tracer.Trace("Buffering new data (pageIdx={0})", _pageContaining(sectorIdx));

                        if (!_bufferFrom(_pageContaining(sectorIdx)))
                        {
                            Tracer.Trace("Buffering Failed!");
                            success = false;
                        }
                        else
                        {
                            Tracer.Trace("Buffering Complete. Continuing...");
                        }
                    }
                }
                if (success)
                {
                    Tracer.TraceIndentBlockEnd("Preperation Complete!");

                    Tracer.TraceSingleLineBlockStart("Generating Stream...");

                    // Like AccessSector, the page is marked dirty as soon as write access is
                    // requested.
                    if (method.HasFlag(System.IO.FileAccess.Write))
                    {
                        _needsFlush = true;
                    }

                    int start;
                    if ((start = _locateSector(sectorIdx)) >= 0)
                    {
                        try
                        {
                            ret = new UnmanagedMemoryStream(_pageBuffer, start, _sectorSize, method);
                        }
                        catch (Exception)
                        {
                            Tracer.TraceSingleLineBlockEnd("Failure");
                        }
                        Tracer.TraceSingleLineBlockEnd("Succcess");
                    }
                    else
                    {
                        Tracer.TraceSingleLineBlockEnd("Failed: Location is not in buffer. VERY STRANGE");
                    }

                }
                else
                {
                    Tracer.TraceIndentBlockEnd("Preperation Failure! Access Aborted.");
                }
            }
            else
            {
                Tracer.TraceIndentBlockEnd("Access Failure: Drive is in Errored state.");
            }
            Tracer.TraceIndentBlockEnd("Access Complete.");
            return ret;
        }

        #endregion
        #region Disk Control

        private SafeFileHandle _hDrive;


        public bool IsOpen { get; protected set; }

        #endregion
        #endregion

        #region External Operations

        #region Controlling Disks

        public Disk(DiskInfo info)
        {
            Info = info;
            // The tracer name drops the colon, so "C:" becomes "Drive C".
            if (DriveTraceManager != null)
                Tracer = DriveTraceManager.GetTracer(string.Format("Drive {0}",info.LogicalPath.Replace(":","")));
            else
                Tracer = TraceManager.NullTracer;
        }

        unsafe public bool TryOpen()
        {
            _throwIfDisposed();

            Tracer.TraceIndentBlockStart("Opening Disk...");

            bool success = false;

            Tracer.TraceSingleLineBlockStart("Creating Handle...");

            // Opened read/write with shared access so the volume can be dismounted and locked
            // next. Write_Through and NoBuffering send every page transfer straight to the device.
            if ((_hDrive = Win32.FileIO.NativeMethods.CreateFile(Info.PhysicalPath, FileAccess.GenericRead | FileAccess.GenericWrite, FileShare.Read | FileShare.Write, IntPtr.Zero, CreationDisposition.OpenExisting, (FileAttributes.Write_Through | FileAttributes.NoBuffering | FileAttributes.RandomAccess), IntPtr.Zero)).IsInvalid)
            {
                ErrorCode = (Marshal.GetLastWin32Error());
                
                Tracer.TraceSingleLineBlockEnd("Handle Failure-Error {0} (0x{0:X})", ErrorCode);
                Tracer.TraceIndentBlockEnd("Disk Unopenable");

                // Releases the invalid handle and clears the field, so Dispose has nothing left to
                // close.
                _hDrive.Dispose(); _hDrive = null;

                _openFailure = true;

            }
            else
            {
                Tracer.TraceSingleLineBlockEnd("Disk Handle Aquired");

                Tracer.TraceSingleLineBlockStart("Dismounting...");

                uint bytesRead;

                // Dismounting comes before locking. Each failure path releases the handle and sets
                // _openFailure, which keeps the object in the error state until an open succeeds.
                if (!Win32.DeviceIO.NativeMethods.DeviceIoControl(_hDrive.DangerousGetHandle(), (uint)FSCTLCodes.FSCTL_DISMOUNT_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, out bytesRead, null))
                {
                    ErrorCode = (Marshal.GetLastWin32Error());
                    Tracer.TraceSingleLineBlockEnd("Dismount Failure-Error {0} (0x{0:X})", ErrorCode);
                    Tracer.TraceIndentBlockEnd("Disk Unopenable");

                    _hDrive.Dispose(); _hDrive = null;

                    _openFailure = true;

                }
                else
                {
                    Tracer.TraceSingleLineBlockEnd("Disk Dismount Success");

                    Tracer.TraceSingleLineBlockStart("Locking...");

                    // The lock failure is traced but ErrorCode is not updated, so it keeps any
                    // earlier value.
                    if (!Win32.DeviceIO.NativeMethods.DeviceIoControl(_hDrive.DangerousGetHandle(), (uint)FSCTLCodes.FSCTL_LOCK_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, out bytesRead, null))
                    {
                        Tracer.TraceSingleLineBlockEnd("Failed");
                        Tracer.TraceIndentBlockEnd("Disk Unopenable");

                        _hDrive.Dispose(); _hDrive = null;

                        _openFailure = true;

                    }
                    else
                    {
                        Tracer.TraceSingleLineBlockEnd("Disk Lock Success");

                        Tracer.TraceIndentBlockEnd("Disk Opened");

                        // The buffer is only allocated once the volume is held. Page 0 is loaded
                        // right away, and a failed read shows up through HasError rather than
                        // through the return value.
                        _pageBuffer = new MemBuffer(DRIVE_PAGEBUFFER_SIZE);
                        _bufferFrom(0);

                        success = true;
                        _openFailure = false;
                    }
                }
            }

            IsOpen = success;

            return success;

        }

        /// <summary>
        /// A non-permanent dispose releases the handle and buffer but keeps Info and leaves
        /// IsDisposed false, so TryOpen can be called again.
        /// </summary>
        public void Close()
        {
            _throwIfDisposed();

            Tracer.TraceIndentBlockStart("Closing");
            
            Dispose(true, false);

            Tracer.TraceIndentBlockEnd("Closed");
        }

        #endregion

        #region Disposable

        public bool IsDisposed { get; protected set; }
        /// <summary>
        /// disposing is false only from the finalizer. In that case the managed handle and buffer
        /// are not touched, and only the references are cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing, bool permanent)
        {
            if (!IsDisposed)
            {
                Tracer.TraceSingleLineBlockStart("{0} Disposing...", 
                     permanent ? "Permanently" : "Non-Permanently");
                if (disposing)
                {
                    IsOpen = false;

                    
                    // Pending changes are written back before the handle is released, because
                    // writing needs the handle.
                    if (_needsFlush)
                    {
                        Flush();
                    }

                    if (_pageBuffer != null)
                        _pageBuffer.Dispose();

                    if (_hDrive != null)
                        _hDrive.Dispose();

                }
                _hDrive = null;
                _pageBuffer = null;

                // Only a permanent dispose makes the object unusable: after it, _throwIfDisposed
                // throws.
                if (permanent)
                {
                    Info = null;
                    IsDisposed = true;
                    
                }
                Tracer.TraceSingleLineBlockEnd("Complete");
            }
        }

        protected void _throwIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException("Drive");
        }

        public void Dispose()
        {
            Dispose(true, true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer disposes permanently without flushing, so unflushed changes are lost when
        /// Dispose is never called.
        /// </summary>
        ~Disk()
        {
            Dispose(false, true);
        }

        #endregion

        #region Tracing

        public ITracer Tracer { get; set; }

        #endregion

        #endregion

    }
}
