namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// One reception of a message: its date, signal level and raw hex data.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class collect {
        
        private string alarmField;
        
        private System.DateTime dateField;
        
        private int levelField;
        
        private string rawDataField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string alarm {
            get {
                return this.alarmField;
            }
            set {
                this.alarmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string rawData {
            get {
                return this.rawDataField;
            }
            set {
                this.rawDataField = value;
            }
        }
    }
}
