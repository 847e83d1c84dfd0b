namespace CALVILIO.POS.Server.VerifactuService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/t" +
        "ike/cont/ws/RespuestaConsultaLR.xsd")]
    public class RespuestaDatosRegistroFacturacionType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nombreRazonEmisorField;
        
        private string refExternaField;
        
        private SubsanacionType subsanacionField;
        
        private bool subsanacionFieldSpecified;
        
        private RechazoPrevioType rechazoPrevioField;
        
        private bool rechazoPrevioFieldSpecified;
        
        private SinRegistroPrevioType sinRegistroPrevioField;
        
        private bool sinRegistroPrevioFieldSpecified;
        
        private GeneradoPorType generadoPorField;
        
        private bool generadoPorFieldSpecified;
        
        private PersonaFisicaJuridicaType generadorField;
        
        private ClaveTipoFacturaType tipoFacturaField;

        private bool tipoFacturaFieldSpecified;
        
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
        
        private RespuestaDatosRegistroFacturacionTypeEncadenamiento encadenamientoField;
        
        private SistemaInformaticoType sistemaInformaticoField;
        
        private System.DateTime fechaHoraHusoGenRegistroField;

        private bool fechaHoraHusoGenRegistroFieldSpecified;
        
        private string numRegistroAcuerdoFacturacionField;
        
        private string idAcuerdoSistemaInformaticoField;
        
        private TipoHuellaType tipoHuellaField;

        private bool tipoHuellaFieldSpecified;
        
        private string huellaField;
        
        private string nifRepresentanteField;
        
        private string fechaFinVeriFactuField;
        
        private IncidenciaType incidenciaField;

        private bool incidenciaFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NombreRazonEmisor {
            get {
                return this.nombreRazonEmisorField;
            }
            set {
                this.nombreRazonEmisorField = value;
                this.RaisePropertyChanged("NombreRazonEmisor");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        public ClaveTipoFacturaType TipoFactura {
            get {
                return this.tipoFacturaField;
            }
            set {
                this.tipoFacturaField = value;
                this.RaisePropertyChanged("TipoFactura");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoFacturaSpecified {
            get {
                return this.tipoFacturaFieldSpecified;
            }
            set {
                this.tipoFacturaFieldSpecified = value;
                this.RaisePropertyChanged("TipoFacturaSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public ClaveTipoRectificativaType TipoRectificativa {
            get {
                return this.tipoRectificativaField;
            }
            set {
                this.tipoRectificativaField = value;
                this.RaisePropertyChanged("TipoRectificativa");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public DesgloseRectificacionType ImporteRectificacion {
            get {
                return this.importeRectificacionField;
            }
            set {
                this.importeRectificacionField = value;
                this.RaisePropertyChanged("ImporteRectificacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string FechaOperacion {
            get {
                return this.fechaOperacionField;
            }
            set {
                this.fechaOperacionField = value;
                this.RaisePropertyChanged("FechaOperacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string DescripcionOperacion {
            get {
                return this.descripcionOperacionField;
            }
            set {
                this.descripcionOperacionField = value;
                this.RaisePropertyChanged("DescripcionOperacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public SimplificadaCualificadaType FacturaSimplificadaArt7273 {
            get {
                return this.facturaSimplificadaArt7273Field;
            }
            set {
                this.facturaSimplificadaArt7273Field = value;
                this.RaisePropertyChanged("FacturaSimplificadaArt7273");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public CompletaSinDestinatarioType FacturaSinIdentifDestinatarioArt61d {
            get {
                return this.facturaSinIdentifDestinatarioArt61dField;
            }
            set {
                this.facturaSinIdentifDestinatarioArt61dField = value;
                this.RaisePropertyChanged("FacturaSinIdentifDestinatarioArt61d");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public MacrodatoType Macrodato {
            get {
                return this.macrodatoField;
            }
            set {
                this.macrodatoField = value;
                this.RaisePropertyChanged("Macrodato");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public TercerosODestinatarioType EmitidaPorTerceroODestinatario {
            get {
                return this.emitidaPorTerceroODestinatarioField;
            }
            set {
                this.emitidaPorTerceroODestinatarioField = value;
                this.RaisePropertyChanged("EmitidaPorTerceroODestinatario");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public PersonaFisicaJuridicaType Tercero {
            get {
                return this.terceroField;
            }
            set {
                this.terceroField = value;
                this.RaisePropertyChanged("Tercero");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=19)]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public CuponType Cupon {
            get {
                return this.cuponField;
            }
            set {
                this.cuponField = value;
                this.RaisePropertyChanged("Cupon");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=21)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DetalleDesglose", Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicacio" +
            "nes/es/aeat/tike/cont/ws/SuministroInformacion.xsd", IsNullable=false)]
        public DetalleType[] Desglose {
            get {
                return this.desgloseField;
            }
            set {
                this.desgloseField = value;
                this.RaisePropertyChanged("Desglose");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string CuotaTotal {
            get {
                return this.cuotaTotalField;
            }
            set {
                this.cuotaTotalField = value;
                this.RaisePropertyChanged("CuotaTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string ImporteTotal {
            get {
                return this.importeTotalField;
            }
            set {
                this.importeTotalField = value;
                this.RaisePropertyChanged("ImporteTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public RespuestaDatosRegistroFacturacionTypeEncadenamiento Encadenamiento {
            get {
                return this.encadenamientoField;
            }
            set {
                this.encadenamientoField = value;
                this.RaisePropertyChanged("Encadenamiento");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FechaHoraHusoGenRegistroSpecified {
            get {
                return this.fechaHoraHusoGenRegistroFieldSpecified;
            }
            set {
                this.fechaHoraHusoGenRegistroFieldSpecified = value;
                this.RaisePropertyChanged("FechaHoraHusoGenRegistroSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string NumRegistroAcuerdoFacturacion {
            get {
                return this.numRegistroAcuerdoFacturacionField;
            }
            set {
                this.numRegistroAcuerdoFacturacionField = value;
                this.RaisePropertyChanged("NumRegistroAcuerdoFacturacion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string IdAcuerdoSistemaInformatico {
            get {
                return this.idAcuerdoSistemaInformaticoField;
            }
            set {
                this.idAcuerdoSistemaInformaticoField = value;
                this.RaisePropertyChanged("IdAcuerdoSistemaInformatico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoHuellaSpecified {
            get {
                return this.tipoHuellaFieldSpecified;
            }
            set {
                this.tipoHuellaFieldSpecified = value;
                this.RaisePropertyChanged("TipoHuellaSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string NifRepresentante {
            get {
                return this.nifRepresentanteField;
            }
            set {
                this.nifRepresentanteField = value;
                this.RaisePropertyChanged("NifRepresentante");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string FechaFinVeriFactu {
            get {
                return this.fechaFinVeriFactuField;
            }
            set {
                this.fechaFinVeriFactuField = value;
                this.RaisePropertyChanged("FechaFinVeriFactu");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public IncidenciaType Incidencia {
            get {
                return this.incidenciaField;
            }
            set {
                this.incidenciaField = value;
                this.RaisePropertyChanged("Incidencia");
            }
        }
        
        /// <remarks/>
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
