namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// One Argos program: its number and its platforms.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class program {
        
        private int programNumberField;
        
        private bool programNumberSpecifiedField;
        
        private platform[] platformField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int programNumber {
            get {
                return this.programNumberField;
            }
            set {
                this.programNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool programNumberSpecified {
            get {
                return this.programNumberSpecifiedField;
            }
            set {
                this.programNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("platform")]
        public platform[] platform {
            get {
                return this.platformField;
            }
            set {
                this.platformField = value;
            }
        }
    }
}
