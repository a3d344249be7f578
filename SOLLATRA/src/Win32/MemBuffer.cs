using System;
using System.Runtime.InteropServices;

namespace SOLLATRA.Win32
{
	/// <summary>
	/// Unmanaged buffer whose start is aligned to a 4096 byte boundary
	/// </summary>
	public class MemBuffer : SafeBuffer
	{
		private IntPtr _raw;

		public MemBuffer(int size) : base(true)
		{
			// The extra 4095 bytes let the start be rounded up to a 4096 boundary inside the
			// block. For example, raw 0x1010 becomes 0x2000.
			_raw = Marshal.AllocHGlobal(size + 4095);
			IntPtr aligned = new IntPtr(((long)_raw + 4095L) & -4096L);
			this.SetHandle(aligned);
			Initialize((ulong)size);
		}

		protected override bool ReleaseHandle()
		{
			// The handle is the aligned address, so the original pointer is the one freed.
			Marshal.FreeHGlobal(_raw);
			this.SetHandleAsInvalid();
			return true;
		}
	}
}
