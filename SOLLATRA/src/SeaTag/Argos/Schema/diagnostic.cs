namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The quality figures of a location.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class diagnostic {
        
        private double latitude2Field;
        
        private int indexField;
        
        private int nopcField;
        
        private int errorRadiusField;
        
        private int semiMajorField;
        
        private int semiMinorField;
        
        private int orientationField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double latitude2 {
            get {
                return this.latitude2Field;
            }
            set {
                this.latitude2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int nopc {
            get {
                return this.nopcField;
            }
            set {
                this.nopcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int errorRadius {
            get {
                return this.errorRadiusField;
            }
            set {
                this.errorRadiusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int semiMajor {
            get {
                return this.semiMajorField;
            }
            set {
                this.semiMajorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int semiMinor {
            get {
                return this.semiMinorField;
            }
            set {
                this.semiMinorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
            }
        }
    }
}
