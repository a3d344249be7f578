using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace SOLLATRA.ArgosConnectorService
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(Namespace = "http://service.dataxmldistribution.argos.cls.fr/", ConfigurationName = "ArgosConnectorService.DixServicePortType")]
	public interface DixServicePortType
	{
		[OperationContract(Action = "Get Argos data on CSV format", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get Argos data on CSV format", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getCsvResponse getCsv(getCsvRequest request);

		[OperationContract(Action = "Get Argos data on CSV format", ReplyAction = "*")]
		Task<getCsvResponse> getCsvAsync(getCsvRequest request);

		[OperationContract(Action = "", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getStreamXmlResponse getStreamXml(getStreamXmlRequest request);

		[OperationContract(Action = "", ReplyAction = "*")]
		Task<getStreamXmlResponse> getStreamXmlAsync(getStreamXmlRequest request);

		[OperationContract(Action = "Get Argos data on KML format", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get Argos data on KML format", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getKmlResponse getKml(getKmlRequest request);

		[OperationContract(Action = "Get Argos data on KML format", ReplyAction = "*")]
		Task<getKmlResponse> getKmlAsync(getKmlRequest request);

		[OperationContract(Action = "Get Argos data on XML format", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get Argos data on XML format", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getXmlResponse getXml(getXmlRequest request);

		[OperationContract(Action = "Get Argos data on XML format", ReplyAction = "*")]
		Task<getXmlResponse> getXmlAsync(getXmlRequest request);

		[OperationContract(Action = "Get the XSD for the XML format", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get the XSD for the XML format", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getXsdResponse getXsd(getXsdRequest request);

		[OperationContract(Action = "Get the XSD for the XML format", ReplyAction = "*")]
		Task<getXsdResponse> getXsdAsync(getXsdRequest request);

		[OperationContract(Action = "Get the list of platforms", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get the list of platforms", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getPlatformListResponse getPlatformList(getPlatformListRequest request);

		[OperationContract(Action = "Get the list of platforms", ReplyAction = "*")]
		Task<getPlatformListResponse> getPlatformListAsync(getPlatformListRequest request);

		[OperationContract(Action = "Get the observations on CSV Format", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get the observations on CSV Format", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getObsCsvResponse getObsCsv(getObsCsvRequest request);

		[OperationContract(Action = "Get the observations on CSV Format", ReplyAction = "*")]
		Task<getObsCsvResponse> getObsCsvAsync(getObsCsvRequest request);

		[OperationContract(Action = "Get the observations on XML Format", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		[ServiceKnownType(typeof(baseRequestType))]
		[FaultContract(typeof(DixException), Action = "Get the observations on XML Format", Name = "DixException", Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
		getObsCsvResponse getObsXml(getObsCsvRequest request);

		[OperationContract(Action = "Get the observations on XML Format", ReplyAction = "*")]
		Task<getObsCsvResponse> getObsXmlAsync(getObsCsvRequest request);
	}

	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.33440")]
	[XmlType(Namespace = "http://service.dataxmldistribution.argos.cls.fr/types", IncludeInSchema = false)]
	public enum ItemChoiceType
	{
		platformId,
		programNumber
	}

	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.33440")]
	[XmlType(Namespace = "http://service.dataxmldistribution.argos.cls.fr/types", IncludeInSchema = false)]
	public enum ItemChoiceType1
	{
		platformId,
		programNumber,
		wmo
	}

	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.33440")]
	[XmlType(Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
	public enum argDistribType
	{
		A,
		O,
		B
	}

	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.33440")]
	[XmlType(Namespace = "http://service.dataxmldistribution.argos.cls.fr/types")]
	public enum referenceDateType
	{
		BEST_MSG_DATE,
		MODIFICATION_DATE
	}
}
