/*
 * Declares an instance-awareness enum stored as a byte, a WCF service contract whose single
 * operation passes a string array, and two event handler delegates.
 */
using System.ServiceModel;

namespace SOLLATRA.AppStructure
{
	public enum ApplicationInstanceAwareness : byte
	{
		Host = 0,
		UserSession = 1
	}

	[ServiceContract]
	internal interface IPriorApplicationInstance
	{
		[OperationContract]
		void SignalStartupNextInstance(string[] args);
	}

	public delegate void OperationProgressHandler<ProgressType>(object sender, OperationProgressEventArgs<ProgressType> e);

	public delegate void StartupNextInstanceEventHandler(object sender, StartupNextInstanceEventArgs e);
}
