using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace SOLLATRA.Win32.DeviceIO
{
	/// <summary>
	/// Device control functions of kernel32
	/// </summary>
	public static class NativeMethods
	{
		/// <summary>
		/// On false, read the cause with Marshal.GetLastWin32Error; SetLastError keeps it for that.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern unsafe bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, NativeOverlapped* lpOverlapped);
	}
}
