namespace SOLLATRA.ArgosConnectorService {
    using System.Xml.Serialization;
    using System;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.dataxmldistribution.argos.cls.fr/types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(xmlRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kmlRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(csvRequestType))]
    public class baseRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string usernameField;
        
        private string passwordField;
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private int nbPassByPttField;
        
        private bool nbPassByPttFieldSpecified;
        
        private object item1Field;
        
        private referenceDateType referenceDateField;
        
        private bool referenceDateFieldSpecified;
        
        private string locClassField;
        
        private string geographicAreaField;
        
        private int compressionField;
        
        private bool compressionFieldSpecified;
        
        private bool mostRecentPassagesField;
        
        private bool mostRecentPassagesFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
                this.RaisePropertyChanged("username");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("password");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("platformId", typeof(string), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("programNumber", typeof(string), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
                this.RaisePropertyChanged("ItemElementName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int nbPassByPtt {
            get {
                return this.nbPassByPttField;
            }
            set {
                this.nbPassByPttField = value;
                this.RaisePropertyChanged("nbPassByPtt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nbPassByPttSpecified {
            get {
                return this.nbPassByPttFieldSpecified;
            }
            set {
                this.nbPassByPttFieldSpecified = value;
                this.RaisePropertyChanged("nbPassByPttSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("period", typeof(periodType), Order=5)]
        [System.Xml.Serialization.XmlElementAttribute("nbDaysFromNow", typeof(int), Order=5)]
        public object Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
                this.RaisePropertyChanged("Item1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public referenceDateType referenceDate {
            get {
                return this.referenceDateField;
            }
            set {
                this.referenceDateField = value;
                this.RaisePropertyChanged("referenceDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool referenceDateSpecified {
            get {
                return this.referenceDateFieldSpecified;
            }
            set {
                this.referenceDateFieldSpecified = value;
                this.RaisePropertyChanged("referenceDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string locClass {
            get {
                return this.locClassField;
            }
            set {
                this.locClassField = value;
                this.RaisePropertyChanged("locClass");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string geographicArea {
            get {
                return this.geographicAreaField;
            }
            set {
                this.geographicAreaField = value;
                this.RaisePropertyChanged("geographicArea");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int compression {
            get {
                return this.compressionField;
            }
            set {
                this.compressionField = value;
                this.RaisePropertyChanged("compression");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool compressionSpecified {
            get {
                return this.compressionFieldSpecified;
            }
            set {
                this.compressionFieldSpecified = value;
                this.RaisePropertyChanged("compressionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool mostRecentPassages {
            get {
                return this.mostRecentPassagesField;
            }
            set {
                this.mostRecentPassagesField = value;
                this.RaisePropertyChanged("mostRecentPassages");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mostRecentPassagesSpecified {
            get {
                return this.mostRecentPassagesFieldSpecified;
            }
            set {
                this.mostRecentPassagesFieldSpecified = value;
                this.RaisePropertyChanged("mostRecentPassagesSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
