namespace SOLLATRA.SeaTag.Argos.Schema {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// One pass of a satellite over the platform: the messages it collected and the location it computed.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class satellitePass {
        
        private string satelliteField;
        
        private int nbMessageField;
        
        private int message120Field;
        
        private int bestLevelField;
        
        private double frequencyField;
        
        private location locationField;
        
        private message[] messageField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string satellite {
            get {
                return this.satelliteField;
            }
            set {
                this.satelliteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int nbMessage {
            get {
                return this.nbMessageField;
            }
            set {
                this.nbMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int message120 {
            get {
                return this.message120Field;
            }
            set {
                this.message120Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int bestLevel {
            get {
                return this.bestLevelField;
            }
            set {
                this.bestLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public double frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public location location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message")]
        public message[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <summary>
        /// Date of the earliest collect of the pass; DateTime.MinValue for a pass without
        /// messages.
        /// </summary>
        public System.DateTime GetMinMsgDate() {
            System.DateTime min = System.DateTime.MaxValue;
            if ((this.messageField != null)) {
                foreach (message msg in this.messageField) {
                    if (((msg != null) && (msg.collect != null))) {
                        foreach (collect col in msg.collect) {
                            if ((col.date < min)) {
                                min = col.date;
                            }
                        }
                    }
                }
            }
            if ((min == System.DateTime.MaxValue)) {
                return System.DateTime.MinValue;
            }
            return min;
        }
    }
}
