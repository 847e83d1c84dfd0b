using Server.TicketBai.SuministroInformacion;
namespace CALVILIO.POS.Server.VerifactuService
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/ConsultaLR.xsd")]
    public class LRFiltroRegFacturacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private PeriodoImputacionType periodoImputacionField;
        
        private string numSerieFacturaField;
        
        private ContraparteConsultaType contraparteField;
        
        private FechaExpedicionConsultaType fechaExpedicionFacturaField;
        
        private SistemaInformaticoType sistemaInformaticoField;
        
        private IDFacturaExpedidaBCType clavePaginacionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PeriodoImputacionType PeriodoImputacion {
            get {
                return this.periodoImputacionField;
            }
            set {
                this.periodoImputacionField = value;
                this.RaisePropertyChanged("PeriodoImputacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string NumSerieFactura {
            get {
                return this.numSerieFacturaField;
            }
            set {
                this.numSerieFacturaField = value;
                this.RaisePropertyChanged("NumSerieFactura");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ContraparteConsultaType Contraparte {
            get {
                return this.contraparteField;
            }
            set {
                this.contraparteField = value;
                this.RaisePropertyChanged("Contraparte");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FechaExpedicionConsultaType FechaExpedicionFactura {
            get {
                return this.fechaExpedicionFacturaField;
            }
            set {
                this.fechaExpedicionFacturaField = value;
                this.RaisePropertyChanged("FechaExpedicionFactura");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SistemaInformaticoType SistemaInformatico {
            get {
                return this.sistemaInformaticoField;
            }
            set {
                this.sistemaInformaticoField = value;
                this.RaisePropertyChanged("SistemaInformatico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public IDFacturaExpedidaBCType ClavePaginacion {
            get {
                return this.clavePaginacionField;
            }
            set {
                this.clavePaginacionField = value;
                this.RaisePropertyChanged("ClavePaginacion");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/ConsultaLR.xsd")]
    public class ConsultaFactuSistemaFacturacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CabeceraConsultaSf cabeceraField;
        
        private LRFiltroRegFacturacionType filtroConsultaField;
        
        private DatosAdicionalesRespuestaType datosAdicionalesRespuestaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CabeceraConsultaSf Cabecera {
            get {
                return this.cabeceraField;
            }
            set {
                this.cabeceraField = value;
                this.RaisePropertyChanged("Cabecera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LRFiltroRegFacturacionType FiltroConsulta {
            get {
                return this.filtroConsultaField;
            }
            set {
                this.filtroConsultaField = value;
                this.RaisePropertyChanged("FiltroConsulta");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DatosAdicionalesRespuestaType DatosAdicionalesRespuesta {
            get {
                return this.datosAdicionalesRespuestaField;
            }
            set {
                this.datosAdicionalesRespuestaField = value;
                this.RaisePropertyChanged("DatosAdicionalesRespuesta");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/SuministroInformacion.xsd")]
    public class RegistroDuplicadoType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string idPeticionRegistroDuplicadoField;
        
        private EstadoRegistroSFType estadoRegistroDuplicadoField;
        
        private string codigoErrorRegistroField;
        
        private string descripcionErrorRegistroField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdPeticionRegistroDuplicado {
            get {
                return this.idPeticionRegistroDuplicadoField;
            }
            set {
                this.idPeticionRegistroDuplicadoField = value;
                this.RaisePropertyChanged("IdPeticionRegistroDuplicado");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EstadoRegistroSFType EstadoRegistroDuplicado {
            get {
                return this.estadoRegistroDuplicadoField;
            }
            set {
                this.estadoRegistroDuplicadoField = value;
                this.RaisePropertyChanged("EstadoRegistroDuplicado");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string CodigoErrorRegistro {
            get {
                return this.codigoErrorRegistroField;
            }
            set {
                this.codigoErrorRegistroField = value;
                this.RaisePropertyChanged("CodigoErrorRegistro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string DescripcionErrorRegistro {
            get {
                return this.descripcionErrorRegistroField;
            }
            set {
                this.descripcionErrorRegistroField = value;
                this.RaisePropertyChanged("DescripcionErrorRegistro");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/SuministroInformacion.xsd")]
    public class OperacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TipoOperacionType tipoOperacionField;
        
        private SubsanacionType subsanacionField;
        
        private bool subsanacionFieldSpecified;
        
        private RechazoPrevioType rechazoPrevioField;
        
        private bool rechazoPrevioFieldSpecified;
        
        private SinRegistroPrevioType sinRegistroPrevioField;
        
        private bool sinRegistroPrevioFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TipoOperacionType TipoOperacion {
            get {
                return this.tipoOperacionField;
            }
            set {
                this.tipoOperacionField = value;
                this.RaisePropertyChanged("TipoOperacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SubsanacionType Subsanacion {
            get {
                return this.subsanacionField;
            }
            set {
                this.subsanacionField = value;
                this.RaisePropertyChanged("Subsanacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubsanacionSpecified {
            get {
                return this.subsanacionFieldSpecified;
            }
            set {
                this.subsanacionFieldSpecified = value;
                this.RaisePropertyChanged("SubsanacionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public RechazoPrevioType RechazoPrevio {
            get {
                return this.rechazoPrevioField;
            }
            set {
                this.rechazoPrevioField = value;
                this.RaisePropertyChanged("RechazoPrevio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RechazoPrevioSpecified {
            get {
                return this.rechazoPrevioFieldSpecified;
            }
            set {
                this.rechazoPrevioFieldSpecified = value;
                this.RaisePropertyChanged("RechazoPrevioSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SinRegistroPrevioType SinRegistroPrevio {
            get {
                return this.sinRegistroPrevioField;
            }
            set {
                this.sinRegistroPrevioField = value;
                this.RaisePropertyChanged("SinRegistroPrevio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SinRegistroPrevioSpecified {
            get {
                return this.sinRegistroPrevioFieldSpecified;
            }
            set {
                this.sinRegistroPrevioFieldSpecified = value;
                this.RaisePropertyChanged("SinRegistroPrevioSpecified");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/RespuestaSuministro.xsd")]
    public class RespuestaExpedidaType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private IDFacturaExpedidaType iDFacturaField;
        
        private OperacionType operacionField;
        
        private string refExternaField;
        
        private EstadoRegistroType estadoRegistroField;
        
        private string codigoErrorRegistroField;
        
        private string descripcionErrorRegistroField;
        
        private RegistroDuplicadoType registroDuplicadoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IDFacturaExpedidaType IDFactura {
            get {
                return this.iDFacturaField;
            }
            set {
                this.iDFacturaField = value;
                this.RaisePropertyChanged("IDFactura");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public OperacionType Operacion {
            get {
                return this.operacionField;
            }
            set {
                this.operacionField = value;
                this.RaisePropertyChanged("Operacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RefExterna {
            get {
                return this.refExternaField;
            }
            set {
                this.refExternaField = value;
                this.RaisePropertyChanged("RefExterna");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EstadoRegistroType EstadoRegistro {
            get {
                return this.estadoRegistroField;
            }
            set {
                this.estadoRegistroField = value;
                this.RaisePropertyChanged("EstadoRegistro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=4)]
        public string CodigoErrorRegistro {
            get {
                return this.codigoErrorRegistroField;
            }
            set {
                this.codigoErrorRegistroField = value;
                this.RaisePropertyChanged("CodigoErrorRegistro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string DescripcionErrorRegistro {
            get {
                return this.descripcionErrorRegistroField;
            }
            set {
                this.descripcionErrorRegistroField = value;
                this.RaisePropertyChanged("DescripcionErrorRegistro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RegistroDuplicadoType RegistroDuplicado {
            get {
                return this.registroDuplicadoField;
            }
            set {
                this.registroDuplicadoField = value;
                this.RaisePropertyChanged("RegistroDuplicado");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/SuministroInformacion.xsd")]
    public class DatosPresentacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nIFPresentadorField;
        
        private System.DateTime timestampPresentacionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NIFPresentador {
            get {
                return this.nIFPresentadorField;
            }
            set {
                this.nIFPresentadorField = value;
                this.RaisePropertyChanged("NIFPresentador");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime TimestampPresentacion {
            get {
                return this.timestampPresentacionField;
            }
            set {
                this.timestampPresentacionField = value;
                this.RaisePropertyChanged("TimestampPresentacion");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RespuestaRegFactuSistemaFacturacionType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/RespuestaSuministro.xsd")]
    public class RespuestaBaseType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cSVField;
        
        private DatosPresentacionType datosPresentacionField;
        
        private CabeceraType cabeceraField;
        
        private string tiempoEsperaEnvioField;
        
        private EstadoEnvioType estadoEnvioField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string CSV {
            get {
                return this.cSVField;
            }
            set {
                this.cSVField = value;
                this.RaisePropertyChanged("CSV");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatosPresentacionType DatosPresentacion {
            get {
                return this.datosPresentacionField;
            }
            set {
                this.datosPresentacionField = value;
                this.RaisePropertyChanged("DatosPresentacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CabeceraType Cabecera {
            get {
                return this.cabeceraField;
            }
            set {
                this.cabeceraField = value;
                this.RaisePropertyChanged("Cabecera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TiempoEsperaEnvio {
            get {
                return this.tiempoEsperaEnvioField;
            }
            set {
                this.tiempoEsperaEnvioField = value;
                this.RaisePropertyChanged("TiempoEsperaEnvio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EstadoEnvioType EstadoEnvio {
            get {
                return this.estadoEnvioField;
            }
            set {
                this.estadoEnvioField = value;
                this.RaisePropertyChanged("EstadoEnvio");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/SuministroInformacion.xsd")]
    public class IDFacturaExpedidaBajaType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string iDEmisorFacturaAnuladaField;
        
        private string numSerieFacturaAnuladaField;
        
        private string fechaExpedicionFacturaAnuladaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IDEmisorFacturaAnulada {
            get {
                return this.iDEmisorFacturaAnuladaField;
            }
            set {
                this.iDEmisorFacturaAnuladaField = value;
                this.RaisePropertyChanged("IDEmisorFacturaAnulada");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string NumSerieFacturaAnulada {
            get {
                return this.numSerieFacturaAnuladaField;
            }
            set {
                this.numSerieFacturaAnuladaField = value;
                this.RaisePropertyChanged("NumSerieFacturaAnulada");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string FechaExpedicionFacturaAnulada {
            get {
                return this.fechaExpedicionFacturaAnuladaField;
            }
            set {
                this.fechaExpedicionFacturaAnuladaField = value;
                this.RaisePropertyChanged("FechaExpedicionFacturaAnulada");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/ti" +
        "ke/cont/ws/SuministroInformacion.xsd")]
    public class RegistroFacturacionAnulacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private VersionType iDVersionField;
        
        private IDFacturaExpedidaBajaType iDFacturaField;
        
        private string refExternaField;
        
        private SinRegistroPrevioType sinRegistroPrevioField;
        
        private bool sinRegistroPrevioFieldSpecified;
        
        private RechazoPrevioAnulacionType rechazoPrevioField;
        
        private bool rechazoPrevioFieldSpecified;
        
        private GeneradoPorType generadoPorField;
        
        private bool generadoPorFieldSpecified;
        
        private PersonaFisicaJuridicaType generadorField;
        
        private RegistroFacturacionAnulacionTypeEncadenamiento encadenamientoField;
        
        private SistemaInformaticoType sistemaInformaticoField;
        
        private System.DateTime fechaHoraHusoGenRegistroField;
        
        private TipoHuellaType tipoHuellaField;
        
        private string huellaField;
        
        private SignatureType signatureField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public VersionType IDVersion {
            get {
                return this.iDVersionField;
            }
            set {
                this.iDVersionField = value;
                this.RaisePropertyChanged("IDVersion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IDFacturaExpedidaBajaType IDFactura {
            get {
                return this.iDFacturaField;
            }
            set {
                this.iDFacturaField = value;
                this.RaisePropertyChanged("IDFactura");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RefExterna {
            get {
                return this.refExternaField;
            }
            set {
                this.refExternaField = value;
                this.RaisePropertyChanged("RefExterna");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SinRegistroPrevioType SinRegistroPrevio {
            get {
                return this.sinRegistroPrevioField;
            }
            set {
                this.sinRegistroPrevioField = value;
                this.RaisePropertyChanged("SinRegistroPrevio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SinRegistroPrevioSpecified {
            get {
                return this.sinRegistroPrevioFieldSpecified;
            }
            set {
                this.sinRegistroPrevioFieldSpecified = value;
                this.RaisePropertyChanged("SinRegistroPrevioSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public RechazoPrevioAnulacionType RechazoPrevio {
            get {
                return this.rechazoPrevioField;
            }
            set {
                this.rechazoPrevioField = value;
                this.RaisePropertyChanged("RechazoPrevio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RechazoPrevioSpecified {
            get {
                return this.rechazoPrevioFieldSpecified;
            }
            set {
                this.rechazoPrevioFieldSpecified = value;
                this.RaisePropertyChanged("RechazoPrevioSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public GeneradoPorType GeneradoPor {
            get {
                return this.generadoPorField;
            }
            set {
                this.generadoPorField = value;
                this.RaisePropertyChanged("GeneradoPor");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneradoPorSpecified {
            get {
                return this.generadoPorFieldSpecified;
            }
            set {
                this.generadoPorFieldSpecified = value;
                this.RaisePropertyChanged("GeneradoPorSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public PersonaFisicaJuridicaType Generador {
            get {
                return this.generadorField;
            }
            set {
                this.generadorField = value;
                this.RaisePropertyChanged("Generador");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public RegistroFacturacionAnulacionTypeEncadenamiento Encadenamiento {
            get {
                return this.encadenamientoField;
            }
            set {
                this.encadenamientoField = value;
                this.RaisePropertyChanged("Encadenamiento");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public SistemaInformaticoType SistemaInformatico {
            get {
                return this.sistemaInformaticoField;
            }
            set {
                this.sistemaInformaticoField = value;
                this.RaisePropertyChanged("SistemaInformatico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime FechaHoraHusoGenRegistro {
            get {
                return this.fechaHoraHusoGenRegistroField;
            }
            set {
                this.fechaHoraHusoGenRegistroField = value;
                this.RaisePropertyChanged("FechaHoraHusoGenRegistro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public TipoHuellaType TipoHuella {
            get {
                return this.tipoHuellaField;
            }
            set {
                this.tipoHuellaField = value;
                this.RaisePropertyChanged("TipoHuella");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Huella {
            get {
                return this.huellaField;
            }
            set {
                this.huellaField = value;
                this.RaisePropertyChanged("Huella");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", Order=12)]
        public SignatureType Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
                this.RaisePropertyChanged("Signature");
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
