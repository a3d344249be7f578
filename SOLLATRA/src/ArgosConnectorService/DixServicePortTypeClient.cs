namespace SOLLATRA.ArgosConnectorService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DixServicePortTypeClient : System.ServiceModel.ClientBase<DixServicePortType>, DixServicePortType {
        
        public DixServicePortTypeClient() {
        }
        
        public DixServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DixServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DixServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DixServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCsvResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getCsv(getCsvRequest request) {
            return base.Channel.getCsv(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getCsv(SOLLATRA.ArgosConnectorService.csvRequestType csvRequest) {
            getCsvRequest inValue = new getCsvRequest();
            inValue.csvRequest = csvRequest;
            getCsvResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getCsv(inValue);
            return retVal.csvResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getCsvResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getCsvAsync(getCsvRequest request) {
            return base.Channel.getCsvAsync(request);
        }
        
        public System.Threading.Tasks.Task<getCsvResponse> getCsvAsync(SOLLATRA.ArgosConnectorService.csvRequestType csvRequest) {
            getCsvRequest inValue = new getCsvRequest();
            inValue.csvRequest = csvRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getCsvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getStreamXmlResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getStreamXml(getStreamXmlRequest request) {
            return base.Channel.getStreamXml(request);
        }
        
        public SOLLATRA.ArgosConnectorService.streamResponseType getStreamXml(SOLLATRA.ArgosConnectorService.xmlRequestType streamXmlRequest) {
            getStreamXmlRequest inValue = new getStreamXmlRequest();
            inValue.streamXmlRequest = streamXmlRequest;
            getStreamXmlResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getStreamXml(inValue);
            return retVal.streamXmlResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getStreamXmlResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getStreamXmlAsync(getStreamXmlRequest request) {
            return base.Channel.getStreamXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<getStreamXmlResponse> getStreamXmlAsync(SOLLATRA.ArgosConnectorService.xmlRequestType streamXmlRequest) {
            getStreamXmlRequest inValue = new getStreamXmlRequest();
            inValue.streamXmlRequest = streamXmlRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getStreamXmlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKmlResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getKml(getKmlRequest request) {
            return base.Channel.getKml(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getKml(SOLLATRA.ArgosConnectorService.kmlRequestType kmlRequest) {
            getKmlRequest inValue = new getKmlRequest();
            inValue.kmlRequest = kmlRequest;
            getKmlResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getKml(inValue);
            return retVal.kmlResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getKmlResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getKmlAsync(getKmlRequest request) {
            return base.Channel.getKmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<getKmlResponse> getKmlAsync(SOLLATRA.ArgosConnectorService.kmlRequestType kmlRequest) {
            getKmlRequest inValue = new getKmlRequest();
            inValue.kmlRequest = kmlRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getKmlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getXmlResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getXml(getXmlRequest request) {
            return base.Channel.getXml(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getXml(SOLLATRA.ArgosConnectorService.xmlRequestType xmlRequest) {
            getXmlRequest inValue = new getXmlRequest();
            inValue.xmlRequest = xmlRequest;
            getXmlResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getXml(inValue);
            return retVal.xmlResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getXmlResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getXmlAsync(getXmlRequest request) {
            return base.Channel.getXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<getXmlResponse> getXmlAsync(SOLLATRA.ArgosConnectorService.xmlRequestType xmlRequest) {
            getXmlRequest inValue = new getXmlRequest();
            inValue.xmlRequest = xmlRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getXmlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getXsdResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getXsd(getXsdRequest request) {
            return base.Channel.getXsd(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getXsd(SOLLATRA.ArgosConnectorService.xsdRequestType xsdRequest) {
            getXsdRequest inValue = new getXsdRequest();
            inValue.xsdRequest = xsdRequest;
            getXsdResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getXsd(inValue);
            return retVal.xsdResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getXsdResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getXsdAsync(getXsdRequest request) {
            return base.Channel.getXsdAsync(request);
        }
        
        public System.Threading.Tasks.Task<getXsdResponse> getXsdAsync(SOLLATRA.ArgosConnectorService.xsdRequestType xsdRequest) {
            getXsdRequest inValue = new getXsdRequest();
            inValue.xsdRequest = xsdRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getXsdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPlatformListResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getPlatformList(getPlatformListRequest request) {
            return base.Channel.getPlatformList(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getPlatformList(SOLLATRA.ArgosConnectorService.platformListRequestType platformListRequest) {
            getPlatformListRequest inValue = new getPlatformListRequest();
            inValue.platformListRequest = platformListRequest;
            getPlatformListResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getPlatformList(inValue);
            return retVal.platformListResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPlatformListResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getPlatformListAsync(getPlatformListRequest request) {
            return base.Channel.getPlatformListAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPlatformListResponse> getPlatformListAsync(SOLLATRA.ArgosConnectorService.platformListRequestType platformListRequest) {
            getPlatformListRequest inValue = new getPlatformListRequest();
            inValue.platformListRequest = platformListRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getPlatformListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getObsCsvResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getObsCsv(getObsCsvRequest request) {
            return base.Channel.getObsCsv(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getObsCsv(SOLLATRA.ArgosConnectorService.observationRequestType observationRequest) {
            getObsCsvRequest inValue = new getObsCsvRequest();
            inValue.observationRequest = observationRequest;
            getObsCsvResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getObsCsv(inValue);
            return retVal.observationResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getObsCsvResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getObsCsvAsync(getObsCsvRequest request) {
            return base.Channel.getObsCsvAsync(request);
        }
        
        public System.Threading.Tasks.Task<getObsCsvResponse> getObsCsvAsync(SOLLATRA.ArgosConnectorService.observationRequestType observationRequest) {
            getObsCsvRequest inValue = new getObsCsvRequest();
            inValue.observationRequest = observationRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getObsCsvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getObsCsvResponse SOLLATRA.ArgosConnectorService.DixServicePortType.getObsXml(getObsCsvRequest request) {
            return base.Channel.getObsXml(request);
        }
        
        public SOLLATRA.ArgosConnectorService.stringResponseType getObsXml(SOLLATRA.ArgosConnectorService.observationRequestType observationRequest) {
            getObsCsvRequest inValue = new getObsCsvRequest();
            inValue.observationRequest = observationRequest;
            getObsCsvResponse retVal = ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getObsXml(inValue);
            return retVal.observationResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getObsCsvResponse> SOLLATRA.ArgosConnectorService.DixServicePortType.getObsXmlAsync(getObsCsvRequest request) {
            return base.Channel.getObsXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<getObsCsvResponse> getObsXmlAsync(SOLLATRA.ArgosConnectorService.observationRequestType observationRequest) {
            getObsCsvRequest inValue = new getObsCsvRequest();
            inValue.observationRequest = observationRequest;
            return ((SOLLATRA.ArgosConnectorService.DixServicePortType)(this)).getObsXmlAsync(inValue);
        }
    }
}
