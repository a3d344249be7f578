namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// One platform (transmitter) and its satellite passes.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class platform {
        
        private int platformIdField;
        
        private string platformModelField;
        
        private satellitePass[] satellitePassField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int platformId {
            get {
                return this.platformIdField;
            }
            set {
                this.platformIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string platformModel {
            get {
                return this.platformModelField;
            }
            set {
                this.platformModelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("satellitePass")]
        public satellitePass[] satellitePass {
            get {
                return this.satellitePassField;
            }
            set {
                this.satellitePassField = value;
            }
        }
    }
}
