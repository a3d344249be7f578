using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace SOLLATRA.Win32.FileIO
{
	/// <summary>
	/// Access rights requested from CreateFile
	/// </summary>
	[Flags]
	public enum FileAccess : uint
	{
		GenericRead = 0x80000000,
		GenericWrite = 0x40000000
	}

	/// <summary>
	/// Access that other handles may share while this one is open
	/// </summary>
	[Flags]
	public enum FileShare : uint
	{
		Read = 0x00000001,
		Write = 0x00000002
	}

	/// <summary>
	/// What CreateFile does when the file exists or does not
	/// </summary>
	public enum CreationDisposition : uint
	{
		OpenExisting = 3
	}

	/// <summary>
	/// File flags and attributes given to CreateFile
	/// </summary>
	[Flags]
	public enum FileAttributes : uint
	{
		Write_Through = 0x80000000,
		NoBuffering = 0x20000000,
		RandomAccess = 0x10000000
	}

	/// <summary>
	/// Starting point of a SeekFile move
	/// </summary>
	public enum FileSeekMethod : uint
	{
		FileBegin = 0
	}

	/// <summary>
	/// File functions of kernel32
	/// </summary>
	public static class NativeMethods
	{
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "CreateFileW")]
		public static extern SafeFileHandle CreateFile(string lpFileName, FileAccess dwDesiredAccess, FileShare dwShareMode, IntPtr lpSecurityAttributes, CreationDisposition dwCreationDisposition, FileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern unsafe bool ReadFile(SafeFileHandle hFile, SafeBuffer lpBuffer, uint nNumberOfBytesToRead, out uint lpNumberOfBytesRead, NativeOverlapped* lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern unsafe bool WriteFile(SafeFileHandle hFile, SafeBuffer lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, NativeOverlapped* lpOverlapped);

		/// <summary>
		/// Moves the file pointer; the new position is returned in lpNewFilePointer
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "SetFilePointerEx")]
		public static extern bool SeekFile(SafeFileHandle hFile, long liDistanceToMove, out long lpNewFilePointer, FileSeekMethod dwMoveMethod);
	}
}
