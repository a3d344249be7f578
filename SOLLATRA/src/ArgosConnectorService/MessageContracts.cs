namespace SOLLATRA.ArgosConnectorService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCsvRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.csvRequestType csvRequest;
        
        public getCsvRequest() {
        }
        
        public getCsvRequest(SOLLATRA.ArgosConnectorService.csvRequestType csvRequest) {
            this.csvRequest = csvRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCsvResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.stringResponseType csvResponse;
        
        public getCsvResponse() {
        }
        
        public getCsvResponse(SOLLATRA.ArgosConnectorService.stringResponseType csvResponse) {
            this.csvResponse = csvResponse;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getStreamXmlRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.xmlRequestType streamXmlRequest;
        
        public getStreamXmlRequest() {
        }
        
        public getStreamXmlRequest(SOLLATRA.ArgosConnectorService.xmlRequestType streamXmlRequest) {
            this.streamXmlRequest = streamXmlRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getStreamXmlResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.streamResponseType streamXmlResponse;
        
        public getStreamXmlResponse() {
        }
        
        public getStreamXmlResponse(SOLLATRA.ArgosConnectorService.streamResponseType streamXmlResponse) {
            this.streamXmlResponse = streamXmlResponse;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getKmlRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.kmlRequestType kmlRequest;
        
        public getKmlRequest() {
        }
        
        public getKmlRequest(SOLLATRA.ArgosConnectorService.kmlRequestType kmlRequest) {
            this.kmlRequest = kmlRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getKmlResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.stringResponseType kmlResponse;
        
        public getKmlResponse() {
        }
        
        public getKmlResponse(SOLLATRA.ArgosConnectorService.stringResponseType kmlResponse) {
            this.kmlResponse = kmlResponse;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getXmlRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.xmlRequestType xmlRequest;
        
        public getXmlRequest() {
        }
        
        public getXmlRequest(SOLLATRA.ArgosConnectorService.xmlRequestType xmlRequest) {
            this.xmlRequest = xmlRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getXmlResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.stringResponseType xmlResponse;
        
        public getXmlResponse() {
        }
        
        public getXmlResponse(SOLLATRA.ArgosConnectorService.stringResponseType xmlResponse) {
            this.xmlResponse = xmlResponse;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getXsdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.xsdRequestType xsdRequest;
        
        public getXsdRequest() {
        }
        
        public getXsdRequest(SOLLATRA.ArgosConnectorService.xsdRequestType xsdRequest) {
            this.xsdRequest = xsdRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getXsdResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.stringResponseType xsdResponse;
        
        public getXsdResponse() {
        }
        
        public getXsdResponse(SOLLATRA.ArgosConnectorService.stringResponseType xsdResponse) {
            this.xsdResponse = xsdResponse;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPlatformListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.platformListRequestType platformListRequest;
        
        public getPlatformListRequest() {
        }
        
        public getPlatformListRequest(SOLLATRA.ArgosConnectorService.platformListRequestType platformListRequest) {
            this.platformListRequest = platformListRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPlatformListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.stringResponseType platformListResponse;
        
        public getPlatformListResponse() {
        }
        
        public getPlatformListResponse(SOLLATRA.ArgosConnectorService.stringResponseType platformListResponse) {
            this.platformListResponse = platformListResponse;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getObsCsvRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.observationRequestType observationRequest;
        
        public getObsCsvRequest() {
        }
        
        public getObsCsvRequest(SOLLATRA.ArgosConnectorService.observationRequestType observationRequest) {
            this.observationRequest = observationRequest;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getObsCsvResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types", Order=0)]
        public SOLLATRA.ArgosConnectorService.stringResponseType observationResponse;
        
        public getObsCsvResponse() {
        }
        
        public getObsCsvResponse(SOLLATRA.ArgosConnectorService.stringResponseType observationResponse) {
            this.observationResponse = observationResponse;
        }
    }

}
