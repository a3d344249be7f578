namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The location computed for a pass.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class location {
        
        private System.DateTime locationDateField;
        
        private double latitudeField;
        
        private double longitudeField;
        
        private double altitudeField;
        
        private string locationClassField;
        
        private double gpsSpeedField;
        
        private double gpsHeadingField;
        
        private diagnostic diagnosticField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime locationDate {
            get {
                return this.locationDateField;
            }
            set {
                this.locationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double altitude {
            get {
                return this.altitudeField;
            }
            set {
                this.altitudeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string locationClass {
            get {
                return this.locationClassField;
            }
            set {
                this.locationClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double gpsSpeed {
            get {
                return this.gpsSpeedField;
            }
            set {
                this.gpsSpeedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double gpsHeading {
            get {
                return this.gpsHeadingField;
            }
            set {
                this.gpsHeadingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public diagnostic diagnostic {
            get {
                return this.diagnosticField;
            }
            set {
                this.diagnosticField = value;
            }
        }
    }
}
