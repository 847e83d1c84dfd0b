namespace CALVILIO.POS.Server.VerifactuService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/t" +
        "ike/cont/ws/SuministroInformacion.xsd")]
    public class DetalleType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ImpuestoType impuestoField;

        private bool impuestoFieldSpecified;
        
        private IdOperacionesTrascendenciaTributariaType claveRegimenField;

        private bool claveRegimenFieldSpecified;
        
        private object itemField;
        
        private string tipoImpositivoField;
        
        private string baseImponibleOimporteNoSujetoField;
        
        private string baseImponibleACosteField;
        
        private string cuotaRepercutidaField;
        
        private string tipoRecargoEquivalenciaField;
        
        private string cuotaRecargoEquivalenciaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ImpuestoType Impuesto {
            get {
                return this.impuestoField;
            }
            set {
                this.impuestoField = value;
                this.RaisePropertyChanged("Impuesto");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImpuestoSpecified {
            get {
                return this.impuestoFieldSpecified;
            }
            set {
                this.impuestoFieldSpecified = value;
                this.RaisePropertyChanged("ImpuestoSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IdOperacionesTrascendenciaTributariaType ClaveRegimen {
            get {
                return this.claveRegimenField;
            }
            set {
                this.claveRegimenField = value;
                this.RaisePropertyChanged("ClaveRegimen");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClaveRegimenSpecified {
            get {
                return this.claveRegimenFieldSpecified;
            }
            set {
                this.claveRegimenFieldSpecified = value;
                this.RaisePropertyChanged("ClaveRegimenSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CalificacionOperacion", typeof(CalificacionOperacionType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("OperacionExenta", typeof(OperacionExentaType), Order=2)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TipoImpositivo {
            get {
                return this.tipoImpositivoField;
            }
            set {
                this.tipoImpositivoField = value;
                this.RaisePropertyChanged("TipoImpositivo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string BaseImponibleOimporteNoSujeto {
            get {
                return this.baseImponibleOimporteNoSujetoField;
            }
            set {
                this.baseImponibleOimporteNoSujetoField = value;
                this.RaisePropertyChanged("BaseImponibleOimporteNoSujeto");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string BaseImponibleACoste {
            get {
                return this.baseImponibleACosteField;
            }
            set {
                this.baseImponibleACosteField = value;
                this.RaisePropertyChanged("BaseImponibleACoste");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CuotaRepercutida {
            get {
                return this.cuotaRepercutidaField;
            }
            set {
                this.cuotaRepercutidaField = value;
                this.RaisePropertyChanged("CuotaRepercutida");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string TipoRecargoEquivalencia {
            get {
                return this.tipoRecargoEquivalenciaField;
            }
            set {
                this.tipoRecargoEquivalenciaField = value;
                this.RaisePropertyChanged("TipoRecargoEquivalencia");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string CuotaRecargoEquivalencia {
            get {
                return this.cuotaRecargoEquivalenciaField;
            }
            set {
                this.cuotaRecargoEquivalenciaField = value;
                this.RaisePropertyChanged("CuotaRecargoEquivalencia");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
