/*
 * Holds prebuilt CTLCode values for volume lock, unlock and dismount, all on the file system
 * device with function numbers 6, 7 and 8, buffered method and any access.
 */
namespace SOLLATRA.Win32.DeviceIO
{
	/// <summary>
	/// File system control codes used with DeviceIoControl
	/// </summary>
	public static class FSCTLCodes
	{
		public static readonly CTLCode FSCTL_LOCK_VOLUME = new CTLCode(Device.FileSystem, 6u, Method.Buffered, Access.Any);
		public static readonly CTLCode FSCTL_UNLOCK_VOLUME = new CTLCode(Device.FileSystem, 7u, Method.Buffered, Access.Any);
		public static readonly CTLCode FSCTL_DISMOUNT_VOLUME = new CTLCode(Device.FileSystem, 8u, Method.Buffered, Access.Any);
	}
}
