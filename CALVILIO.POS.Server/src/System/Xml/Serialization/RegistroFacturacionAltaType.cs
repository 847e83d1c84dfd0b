namespace System.Xml.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/t" +
        "ike/cont/ws/SuministroInformacion.xsd")]
    public class RegistroFacturacionAltaType {
        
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
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IDFacturaExpedidaType IDFactura {
            get {
                return this.iDFacturaField;
            }
            set {
                this.iDFacturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RefExterna {
            get {
                return this.refExternaField;
            }
            set {
                this.refExternaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string NombreRazonEmisor {
            get {
                return this.nombreRazonEmisorField;
            }
            set {
                this.nombreRazonEmisorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SubsanacionType Subsanacion {
            get {
                return this.subsanacionField;
            }
            set {
                this.subsanacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubsanacionSpecified {
            get {
                return this.subsanacionFieldSpecified;
            }
            set {
                this.subsanacionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public RechazoPrevioType RechazoPrevio {
            get {
                return this.rechazoPrevioField;
            }
            set {
                this.rechazoPrevioField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RechazoPrevioSpecified {
            get {
                return this.rechazoPrevioFieldSpecified;
            }
            set {
                this.rechazoPrevioFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ClaveTipoFacturaType TipoFactura {
            get {
                return this.tipoFacturaField;
            }
            set {
                this.tipoFacturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ClaveTipoRectificativaType TipoRectificativa {
            get {
                return this.tipoRectificativaField;
            }
            set {
                this.tipoRectificativaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoRectificativaSpecified {
            get {
                return this.tipoRectificativaFieldSpecified;
            }
            set {
                this.tipoRectificativaFieldSpecified = value;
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
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public DesgloseRectificacionType ImporteRectificacion {
            get {
                return this.importeRectificacionField;
            }
            set {
                this.importeRectificacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string FechaOperacion {
            get {
                return this.fechaOperacionField;
            }
            set {
                this.fechaOperacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string DescripcionOperacion {
            get {
                return this.descripcionOperacionField;
            }
            set {
                this.descripcionOperacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public SimplificadaCualificadaType FacturaSimplificadaArt7273 {
            get {
                return this.facturaSimplificadaArt7273Field;
            }
            set {
                this.facturaSimplificadaArt7273Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FacturaSimplificadaArt7273Specified {
            get {
                return this.facturaSimplificadaArt7273FieldSpecified;
            }
            set {
                this.facturaSimplificadaArt7273FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public CompletaSinDestinatarioType FacturaSinIdentifDestinatarioArt61d {
            get {
                return this.facturaSinIdentifDestinatarioArt61dField;
            }
            set {
                this.facturaSinIdentifDestinatarioArt61dField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FacturaSinIdentifDestinatarioArt61dSpecified {
            get {
                return this.facturaSinIdentifDestinatarioArt61dFieldSpecified;
            }
            set {
                this.facturaSinIdentifDestinatarioArt61dFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public MacrodatoType Macrodato {
            get {
                return this.macrodatoField;
            }
            set {
                this.macrodatoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MacrodatoSpecified {
            get {
                return this.macrodatoFieldSpecified;
            }
            set {
                this.macrodatoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public TercerosODestinatarioType EmitidaPorTerceroODestinatario {
            get {
                return this.emitidaPorTerceroODestinatarioField;
            }
            set {
                this.emitidaPorTerceroODestinatarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmitidaPorTerceroODestinatarioSpecified {
            get {
                return this.emitidaPorTerceroODestinatarioFieldSpecified;
            }
            set {
                this.emitidaPorTerceroODestinatarioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public PersonaFisicaJuridicaType Tercero {
            get {
                return this.terceroField;
            }
            set {
                this.terceroField = value;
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
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public CuponType Cupon {
            get {
                return this.cuponField;
            }
            set {
                this.cuponField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CuponSpecified {
            get {
                return this.cuponFieldSpecified;
            }
            set {
                this.cuponFieldSpecified = value;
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
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string CuotaTotal {
            get {
                return this.cuotaTotalField;
            }
            set {
                this.cuotaTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string ImporteTotal {
            get {
                return this.importeTotalField;
            }
            set {
                this.importeTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public RegistroFacturacionAltaTypeEncadenamiento Encadenamiento {
            get {
                return this.encadenamientoField;
            }
            set {
                this.encadenamientoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public SistemaInformaticoType SistemaInformatico {
            get {
                return this.sistemaInformaticoField;
            }
            set {
                this.sistemaInformaticoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public System.DateTime FechaHoraHusoGenRegistro {
            get {
                return this.fechaHoraHusoGenRegistroField;
            }
            set {
                this.fechaHoraHusoGenRegistroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string NumRegistroAcuerdoFacturacion {
            get {
                return this.numRegistroAcuerdoFacturacionField;
            }
            set {
                this.numRegistroAcuerdoFacturacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string IdAcuerdoSistemaInformatico {
            get {
                return this.idAcuerdoSistemaInformaticoField;
            }
            set {
                this.idAcuerdoSistemaInformaticoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public TipoHuellaType TipoHuella {
            get {
                return this.tipoHuellaField;
            }
            set {
                this.tipoHuellaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string Huella {
            get {
                return this.huellaField;
            }
            set {
                this.huellaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", Order=30)]
        public SignatureType Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }
}
