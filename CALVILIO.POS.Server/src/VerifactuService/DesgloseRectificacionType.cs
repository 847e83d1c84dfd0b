namespace CALVILIO.POS.Server.VerifactuService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/t" +
        "ike/cont/ws/SuministroInformacion.xsd")]
    public class DesgloseRectificacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string baseRectificadaField;
        
        private string cuotaRectificadaField;
        
        private string cuotaRecargoRectificadoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string BaseRectificada {
            get {
                return this.baseRectificadaField;
            }
            set {
                this.baseRectificadaField = value;
                this.RaisePropertyChanged("BaseRectificada");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string CuotaRectificada {
            get {
                return this.cuotaRectificadaField;
            }
            set {
                this.cuotaRectificadaField = value;
                this.RaisePropertyChanged("CuotaRectificada");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string CuotaRecargoRectificado {
            get {
                return this.cuotaRecargoRectificadoField;
            }
            set {
                this.cuotaRecargoRectificadoField = value;
                this.RaisePropertyChanged("CuotaRecargoRectificado");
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
