namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// One message of a pass and its collects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class message {
        
        private System.DateTime bestDateField;
        
        private int compressionField;
        
        private string formatField;
        
        private collect[] collectField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime bestDate {
            get {
                return this.bestDateField;
            }
            set {
                this.bestDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int compression {
            get {
                return this.compressionField;
            }
            set {
                this.compressionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("collect")]
        public collect[] collect {
            get {
                return this.collectField;
            }
            set {
                this.collectField = value;
            }
        }
    }
}
