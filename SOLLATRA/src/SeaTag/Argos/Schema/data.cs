namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The Argos XML document: its programs.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class data {
        
        private program[] programField;
        
        private string versionField;
        
        [System.Xml.Serialization.XmlElementAttribute("program")]
        public program[] program {
            get {
                return this.programField;
            }
            set {
                this.programField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
}
