/*
 * Defines device contracts that share SetInterface for receiving a SOLLATRAComInterface;
 * components expose boolean read, write and verify in synchronous and Task forms, while property
 * accessors read and write untyped values under a settable timeout.
 */
using System;
using System.Threading.Tasks;
using SOLLATRA.IO.Structure;

namespace SOLLATRA.Hardware
{
	public interface IDSSComClient
	{
		void SetInterface(SOLLATRAComInterface coms);
	}

	public interface IDeviceComponent : IDSSComClient
	{
		SOLLATRADevice Parent { get; }

		string ComponentID { get; }

		Task<bool> ReadAsync();

		Task<bool> WriteAsync();

		Task<bool> VerifyAsync();

		bool Read();

		bool Write();

		bool Verify();
	}

	public interface IDevicePropertyAccessMethod : IDSSComClient
	{
		TimeSpan Timeout { get; set; }

		Task<object> ReadAsync();

		Task<bool> WriteAsync(object value);

		object Read();

		bool Write(object value);
	}
}
