namespace SOLLATRA.Win32.DeviceIO
{
	/// <summary>
	/// Device type field of a control code
	/// </summary>
	public enum Device : uint
	{
		FileSystem = 0x00000009
	}

	/// <summary>
	/// How the buffers of a control code are passed
	/// </summary>
	public enum Method : uint
	{
		Buffered = 0
	}

	/// <summary>
	/// Access a caller needs for a control code
	/// </summary>
	public enum Access : uint
	{
		Any = 0
	}

	/// <summary>
	/// A DeviceIoControl code, packed as the CTL_CODE macro does:
	/// device in bits 16-31, access in 14-15, function in 2-13, method in 0-1.
	/// </summary>
	public struct CTLCode
	{
		public readonly Device DeviceType;
		public readonly uint Function;
		public readonly Method TransferType;
		public readonly Access RequiredAccess;

		public CTLCode(Device deviceType, uint function, Method method, Access access)
		{
			DeviceType = deviceType;
			Function = function;
			TransferType = method;
			RequiredAccess = access;
		}

		public static explicit operator uint(CTLCode code)
		{
			return ((uint)code.DeviceType << 16) | ((uint)code.RequiredAccess << 14) | (code.Function << 2) | (uint)code.TransferType;
		}
	}
}
