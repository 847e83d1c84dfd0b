namespace CALVILIO.POS.Server.VerifactuService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
        "at/tike/cont/ws/SuministroInformacion.xsd")]
    public class RegistroFacturacionAltaType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private VersionType iDVersionField;
        
        private IDFacturaExpedidaType iDFacturaField;
        
        private string refExternaField;
        
        private string nombreRazonEmisorField;
        
        private SubsanacionType subsanacionField;
        
        private bool subsanacionFieldSpecified;
        
        private RechazoPrevioType rechazoPrevioField;
        
        private bool rechazoPrevioFieldSpecified;
        
        private ClaveTipoFacturaType tipoFacturaField;
        
        private ClaveTipoRectificativaType tipoRectificativaField;
        
        private bool tipoRectificativaFieldSpecified;
        
        private IDFacturaARType[] facturasRectificadasField;
        
        private IDFacturaARType[] facturasSustituidasField;
        
        private DesgloseRectificacionType importeRectificacionField;
        
        private string fechaOperacionField;
        
        private string descripcionOperacionField;
        
        private SimplificadaCualificadaType facturaSimplificadaArt7273Field;
        
        private bool facturaSimplificadaArt7273FieldSpecified;
        
        private CompletaSinDestinatarioType facturaSinIdentifDestinatarioArt61dField;
        
        private bool facturaSinIdentifDestinatarioArt61dFieldSpecified;
        
        private MacrodatoType macrodatoField;
        
        private bool macrodatoFieldSpecified;
        
        private TercerosODestinatarioType emitidaPorTerceroODestinatarioField;
        
        private bool emitidaPorTerceroODestinatarioFieldSpecified;
        
        private PersonaFisicaJuridicaType terceroField;
        
        private PersonaFisicaJuridicaType[] destinatariosField;
        
        private CuponType cuponField;
        
        private bool cuponFieldSpecified;
        
        private DetalleType[] desgloseField;
        
        private string cuotaTotalField;
        
        private string importeTotalField;
        
        private RegistroFacturacionAltaTypeEncadenamiento encadenamientoField;
        
        private SistemaInformaticoType sistemaInformaticoField;
        
        private System.DateTime fechaHoraHusoGenRegistroField;
        
        private string numRegistroAcuerdoFacturacionField;
        
        private string idAcuerdoSistemaInformaticoField;
        
        private TipoHuellaType tipoHuellaField;
        
        private string huellaField;
        
        private SignatureType signatureField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IDFacturaExpedidaType IDFactura {
            get {
                return this.iDFacturaField;
            }
            set {
                this.iDFacturaField = value;
                this.RaisePropertyChanged("IDFactura");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string NombreRazonEmisor {
            get {
                return this.nombreRazonEmisorField;
            }
            set {
                this.nombreRazonEmisorField = value;
                this.RaisePropertyChanged("NombreRazonEmisor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SubsanacionType Subsanacion {
            get {
                return this.subsanacionField;
            }
            set {
                this.subsanacionField = value;
                this.RaisePropertyChanged("Subsanacion");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public RechazoPrevioType RechazoPrevio {
            get {
                return this.rechazoPrevioField;
            }
            set {
                this.rechazoPrevioField = value;
                this.RaisePropertyChanged("RechazoPrevio");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ClaveTipoFacturaType TipoFactura {
            get {
                return this.tipoFacturaField;
            }
            set {
                this.tipoFacturaField = value;
                this.RaisePropertyChanged("TipoFactura");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ClaveTipoRectificativaType TipoRectificativa {
            get {
                return this.tipoRectificativaField;
            }
            set {
                this.tipoRectificativaField = value;
                this.RaisePropertyChanged("TipoRectificativa");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoRectificativaSpecified {
            get {
                return this.tipoRectificativaFieldSpecified;
            }
            set {
                this.tipoRectificativaFieldSpecified = value;
                this.RaisePropertyChanged("TipoRectificativaSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IDFacturaRectificada", IsNullable=false)]
        public IDFacturaARType[] FacturasRectificadas {
            get {
                return this.facturasRectificadasField;
            }
            set {
                this.facturasRectificadasField = value;
                this.RaisePropertyChanged("FacturasRectificadas");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IDFacturaSustituida", IsNullable=false)]
        public IDFacturaARType[] FacturasSustituidas {
            get {
                return this.facturasSustituidasField;
            }
            set {
                this.facturasSustituidasField = value;
                this.RaisePropertyChanged("FacturasSustituidas");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public DesgloseRectificacionType ImporteRectificacion {
            get {
                return this.importeRectificacionField;
            }
            set {
                this.importeRectificacionField = value;
                this.RaisePropertyChanged("ImporteRectificacion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string FechaOperacion {
            get {
                return this.fechaOperacionField;
            }
            set {
                this.fechaOperacionField = value;
                this.RaisePropertyChanged("FechaOperacion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string DescripcionOperacion {
            get {
                return this.descripcionOperacionField;
            }
            set {
                this.descripcionOperacionField = value;
                this.RaisePropertyChanged("DescripcionOperacion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public SimplificadaCualificadaType FacturaSimplificadaArt7273 {
            get {
                return this.facturaSimplificadaArt7273Field;
            }
            set {
                this.facturaSimplificadaArt7273Field = value;
                this.RaisePropertyChanged("FacturaSimplificadaArt7273");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FacturaSimplificadaArt7273Specified {
            get {
                return this.facturaSimplificadaArt7273FieldSpecified;
            }
            set {
                this.facturaSimplificadaArt7273FieldSpecified = value;
                this.RaisePropertyChanged("FacturaSimplificadaArt7273Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public CompletaSinDestinatarioType FacturaSinIdentifDestinatarioArt61d {
            get {
                return this.facturaSinIdentifDestinatarioArt61dField;
            }
            set {
                this.facturaSinIdentifDestinatarioArt61dField = value;
                this.RaisePropertyChanged("FacturaSinIdentifDestinatarioArt61d");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FacturaSinIdentifDestinatarioArt61dSpecified {
            get {
                return this.facturaSinIdentifDestinatarioArt61dFieldSpecified;
            }
            set {
                this.facturaSinIdentifDestinatarioArt61dFieldSpecified = value;
                this.RaisePropertyChanged("FacturaSinIdentifDestinatarioArt61dSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public MacrodatoType Macrodato {
            get {
                return this.macrodatoField;
            }
            set {
                this.macrodatoField = value;
                this.RaisePropertyChanged("Macrodato");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MacrodatoSpecified {
            get {
                return this.macrodatoFieldSpecified;
            }
            set {
                this.macrodatoFieldSpecified = value;
                this.RaisePropertyChanged("MacrodatoSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public TercerosODestinatarioType EmitidaPorTerceroODestinatario {
            get {
                return this.emitidaPorTerceroODestinatarioField;
            }
            set {
                this.emitidaPorTerceroODestinatarioField = value;
                this.RaisePropertyChanged("EmitidaPorTerceroODestinatario");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmitidaPorTerceroODestinatarioSpecified {
            get {
                return this.emitidaPorTerceroODestinatarioFieldSpecified;
            }
            set {
                this.emitidaPorTerceroODestinatarioFieldSpecified = value;
                this.RaisePropertyChanged("EmitidaPorTerceroODestinatarioSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public PersonaFisicaJuridicaType Tercero {
            get {
                return this.terceroField;
            }
            set {
                this.terceroField = value;
                this.RaisePropertyChanged("Tercero");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=18)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IDDestinatario", IsNullable=false)]
        public PersonaFisicaJuridicaType[] Destinatarios {
            get {
                return this.destinatariosField;
            }
            set {
                this.destinatariosField = value;
                this.RaisePropertyChanged("Destinatarios");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public CuponType Cupon {
            get {
                return this.cuponField;
            }
            set {
                this.cuponField = value;
                this.RaisePropertyChanged("Cupon");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CuponSpecified {
            get {
                return this.cuponFieldSpecified;
            }
            set {
                this.cuponFieldSpecified = value;
                this.RaisePropertyChanged("CuponSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=20)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DetalleDesglose", IsNullable=false)]
        public DetalleType[] Desglose {
            get {
                return this.desgloseField;
            }
            set {
                this.desgloseField = value;
                this.RaisePropertyChanged("Desglose");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string CuotaTotal {
            get {
                return this.cuotaTotalField;
            }
            set {
                this.cuotaTotalField = value;
                this.RaisePropertyChanged("CuotaTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string ImporteTotal {
            get {
                return this.importeTotalField;
            }
            set {
                this.importeTotalField = value;
                this.RaisePropertyChanged("ImporteTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public RegistroFacturacionAltaTypeEncadenamiento Encadenamiento {
            get {
                return this.encadenamientoField;
            }
            set {
                this.encadenamientoField = value;
                this.RaisePropertyChanged("Encadenamiento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public SistemaInformaticoType SistemaInformatico {
            get {
                return this.sistemaInformaticoField;
            }
            set {
                this.sistemaInformaticoField = value;
                this.RaisePropertyChanged("SistemaInformatico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public System.DateTime FechaHoraHusoGenRegistro {
            get {
                return this.fechaHoraHusoGenRegistroField;
            }
            set {
                this.fechaHoraHusoGenRegistroField = value;
                this.RaisePropertyChanged("FechaHoraHusoGenRegistro");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string NumRegistroAcuerdoFacturacion {
            get {
                return this.numRegistroAcuerdoFacturacionField;
            }
            set {
                this.numRegistroAcuerdoFacturacionField = value;
                this.RaisePropertyChanged("NumRegistroAcuerdoFacturacion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string IdAcuerdoSistemaInformatico {
            get {
                return this.idAcuerdoSistemaInformaticoField;
            }
            set {
                this.idAcuerdoSistemaInformaticoField = value;
                this.RaisePropertyChanged("IdAcuerdoSistemaInformatico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public TipoHuellaType TipoHuella {
            get {
                return this.tipoHuellaField;
            }
            set {
                this.tipoHuellaField = value;
                this.RaisePropertyChanged("TipoHuella");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string Huella {
            get {
                return this.huellaField;
            }
            set {
                this.huellaField = value;
                this.RaisePropertyChanged("Huella");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", Order=30)]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
        "at/tike/cont/ws/SuministroInformacion.xsd")]
    public class CabeceraTypeRemisionVoluntaria : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string fechaFinVeriFactuField;
        
        private IncidenciaType incidenciaField;
        
        private bool incidenciaFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FechaFinVeriFactu {
            get {
                return this.fechaFinVeriFactuField;
            }
            set {
                this.fechaFinVeriFactuField = value;
                this.RaisePropertyChanged("FechaFinVeriFactu");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IncidenciaType Incidencia {
            get {
                return this.incidenciaField;
            }
            set {
                this.incidenciaField = value;
                this.RaisePropertyChanged("Incidencia");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncidenciaSpecified {
            get {
                return this.incidenciaFieldSpecified;
            }
            set {
                this.incidenciaFieldSpecified = value;
                this.RaisePropertyChanged("IncidenciaSpecified");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
        "at/tike/cont/ws/SuministroInformacion.xsd")]
    public class CabeceraTypeRemisionRequerimiento : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string refRequerimientoField;
        
        private FinRequerimientoType finRequerimientoField;
        
        private bool finRequerimientoFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RefRequerimiento {
            get {
                return this.refRequerimientoField;
            }
            set {
                this.refRequerimientoField = value;
                this.RaisePropertyChanged("RefRequerimiento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FinRequerimientoType FinRequerimiento {
            get {
                return this.finRequerimientoField;
            }
            set {
                this.finRequerimientoField = value;
                this.RaisePropertyChanged("FinRequerimiento");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinRequerimientoSpecified {
            get {
                return this.finRequerimientoFieldSpecified;
            }
            set {
                this.finRequerimientoFieldSpecified = value;
                this.RaisePropertyChanged("FinRequerimientoSpecified");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class sfPortTypeVerifactuClient : System.ServiceModel.ClientBase<sfPortTypeVerifactu>, sfPortTypeVerifactu {
        
        public sfPortTypeVerifactuClient() {
        }
        
        public sfPortTypeVerifactuClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public sfPortTypeVerifactuClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public sfPortTypeVerifactuClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public sfPortTypeVerifactuClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RegFactuSistemaFacturacionResponse sfPortTypeVerifactu.RegFactuSistemaFacturacion(RegFactuSistemaFacturacionRequest request) {
            return base.Channel.RegFactuSistemaFacturacion(request);
        }
        
        public RespuestaRegFactuSistemaFacturacionType RegFactuSistemaFacturacion(RegFactuSistemaFacturacion RegFactuSistemaFacturacion1) {
            RegFactuSistemaFacturacionRequest inValue = new RegFactuSistemaFacturacionRequest();
            inValue.RegFactuSistemaFacturacion = RegFactuSistemaFacturacion1;
            RegFactuSistemaFacturacionResponse retVal = ((sfPortTypeVerifactu)(this)).RegFactuSistemaFacturacion(inValue);
            return retVal.RespuestaRegFactuSistemaFacturacion;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RegFactuSistemaFacturacionResponse> sfPortTypeVerifactu.RegFactuSistemaFacturacionAsync(RegFactuSistemaFacturacionRequest request) {
            return base.Channel.RegFactuSistemaFacturacionAsync(request);
        }
        
        public System.Threading.Tasks.Task<RegFactuSistemaFacturacionResponse> RegFactuSistemaFacturacionAsync(RegFactuSistemaFacturacion RegFactuSistemaFacturacion) {
            RegFactuSistemaFacturacionRequest inValue = new RegFactuSistemaFacturacionRequest();
            inValue.RegFactuSistemaFacturacion = RegFactuSistemaFacturacion;
            return ((sfPortTypeVerifactu)(this)).RegFactuSistemaFacturacionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultaFactuSistemaFacturacionResponse sfPortTypeVerifactu.ConsultaFactuSistemaFacturacion(ConsultaFactuSistemaFacturacionRequest request) {
            return base.Channel.ConsultaFactuSistemaFacturacion(request);
        }
        
        public RespuestaConsultaFactuSistemaFacturacionType ConsultaFactuSistemaFacturacion(ConsultaFactuSistemaFacturacionType ConsultaFactuSistemaFacturacion1) {
            ConsultaFactuSistemaFacturacionRequest inValue = new ConsultaFactuSistemaFacturacionRequest();
            inValue.ConsultaFactuSistemaFacturacion = ConsultaFactuSistemaFacturacion1;
            ConsultaFactuSistemaFacturacionResponse retVal = ((sfPortTypeVerifactu)(this)).ConsultaFactuSistemaFacturacion(inValue);
            return retVal.RespuestaConsultaFactuSistemaFacturacion;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ConsultaFactuSistemaFacturacionResponse> sfPortTypeVerifactu.ConsultaFactuSistemaFacturacionAsync(ConsultaFactuSistemaFacturacionRequest request) {
            return base.Channel.ConsultaFactuSistemaFacturacionAsync(request);
        }
        
        public System.Threading.Tasks.Task<ConsultaFactuSistemaFacturacionResponse> ConsultaFactuSistemaFacturacionAsync(ConsultaFactuSistemaFacturacionType ConsultaFactuSistemaFacturacion) {
            ConsultaFactuSistemaFacturacionRequest inValue = new ConsultaFactuSistemaFacturacionRequest();
            inValue.ConsultaFactuSistemaFacturacion = ConsultaFactuSistemaFacturacion;
            return ((sfPortTypeVerifactu)(this)).ConsultaFactuSistemaFacturacionAsync(inValue);
        }
    }
}
