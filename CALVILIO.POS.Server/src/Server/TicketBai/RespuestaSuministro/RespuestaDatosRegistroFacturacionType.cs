namespace Server.TicketBai.RespuestaSuministro {
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
    public class RespuestaDatosRegistroFacturacionType {
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NombreRazonEmisor {
            get {
                return this.nombreRazonEmisorField;
            }
            set {
                this.nombreRazonEmisorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RefExterna {
            get {
                return this.refExternaField;
            }
            set {
                this.refExternaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SinRegistroPrevioType SinRegistroPrevio {
            get {
                return this.sinRegistroPrevioField;
            }
            set {
                this.sinRegistroPrevioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SinRegistroPrevioSpecified {
            get {
                return this.sinRegistroPrevioFieldSpecified;
            }
            set {
                this.sinRegistroPrevioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public GeneradoPorType GeneradoPor {
            get {
                return this.generadoPorField;
            }
            set {
                this.generadoPorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneradoPorSpecified {
            get {
                return this.generadoPorFieldSpecified;
            }
            set {
                this.generadoPorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public PersonaFisicaJuridicaType Generador {
            get {
                return this.generadorField;
            }
            set {
                this.generadorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ClaveTipoFacturaType TipoFactura {
            get {
                return this.tipoFacturaField;
            }
            set {
                this.tipoFacturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoFacturaSpecified {
            get {
                return this.tipoFacturaFieldSpecified;
            }
            set {
                this.tipoFacturaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IDFacturaRectificada", IsNullable=false)]
        public IDFacturaARType[] FacturasRectificadas {
            get {
                return this.facturasRectificadasField;
            }
            set {
                this.facturasRectificadasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IDFacturaSustituida", IsNullable=false)]
        public IDFacturaARType[] FacturasSustituidas {
            get {
                return this.facturasSustituidasField;
            }
            set {
                this.facturasSustituidasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public DesgloseRectificacionType ImporteRectificacion {
            get {
                return this.importeRectificacionField;
            }
            set {
                this.importeRectificacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string FechaOperacion {
            get {
                return this.fechaOperacionField;
            }
            set {
                this.fechaOperacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string DescripcionOperacion {
            get {
                return this.descripcionOperacionField;
            }
            set {
                this.descripcionOperacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public PersonaFisicaJuridicaType Tercero {
            get {
                return this.terceroField;
            }
            set {
                this.terceroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=19)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IDDestinatario", IsNullable=false)]
        public PersonaFisicaJuridicaType[] Destinatarios {
            get {
                return this.destinatariosField;
            }
            set {
                this.destinatariosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=21)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DetalleDesglose", Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaci" +
            "ones/es/aeat/tike/cont/ws/SuministroInformacion.xsd", IsNullable=false)]
        public DetalleType[] Desglose {
            get {
                return this.desgloseField;
            }
            set {
                this.desgloseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string CuotaTotal {
            get {
                return this.cuotaTotalField;
            }
            set {
                this.cuotaTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string ImporteTotal {
            get {
                return this.importeTotalField;
            }
            set {
                this.importeTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public RespuestaDatosRegistroFacturacionTypeEncadenamiento Encadenamiento {
            get {
                return this.encadenamientoField;
            }
            set {
                this.encadenamientoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public SistemaInformaticoType SistemaInformatico {
            get {
                return this.sistemaInformaticoField;
            }
            set {
                this.sistemaInformaticoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public System.DateTime FechaHoraHusoGenRegistro {
            get {
                return this.fechaHoraHusoGenRegistroField;
            }
            set {
                this.fechaHoraHusoGenRegistroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FechaHoraHusoGenRegistroSpecified {
            get {
                return this.fechaHoraHusoGenRegistroFieldSpecified;
            }
            set {
                this.fechaHoraHusoGenRegistroFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string NumRegistroAcuerdoFacturacion {
            get {
                return this.numRegistroAcuerdoFacturacionField;
            }
            set {
                this.numRegistroAcuerdoFacturacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string IdAcuerdoSistemaInformatico {
            get {
                return this.idAcuerdoSistemaInformaticoField;
            }
            set {
                this.idAcuerdoSistemaInformaticoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public TipoHuellaType TipoHuella {
            get {
                return this.tipoHuellaField;
            }
            set {
                this.tipoHuellaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoHuellaSpecified {
            get {
                return this.tipoHuellaFieldSpecified;
            }
            set {
                this.tipoHuellaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string Huella {
            get {
                return this.huellaField;
            }
            set {
                this.huellaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string NifRepresentante {
            get {
                return this.nifRepresentanteField;
            }
            set {
                this.nifRepresentanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string FechaFinVeriFactu {
            get {
                return this.fechaFinVeriFactuField;
            }
            set {
                this.fechaFinVeriFactuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public IncidenciaType Incidencia {
            get {
                return this.incidenciaField;
            }
            set {
                this.incidenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncidenciaSpecified {
            get {
                return this.incidenciaFieldSpecified;
            }
            set {
                this.incidenciaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
    public class IDOtroType {
        
        private CountryType2 codigoPaisField;
        
        private bool codigoPaisFieldSpecified;
        
        private PersonaFisicaJuridicaIDTypeType iDTypeField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CountryType2 CodigoPais {
            get {
                return this.codigoPaisField;
            }
            set {
                this.codigoPaisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoPaisSpecified {
            get {
                return this.codigoPaisFieldSpecified;
            }
            set {
                this.codigoPaisFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PersonaFisicaJuridicaIDTypeType IDType {
            get {
                return this.iDTypeField;
            }
            set {
                this.iDTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
    public class DetalleType {
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ImpuestoType Impuesto {
            get {
                return this.impuestoField;
            }
            set {
                this.impuestoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImpuestoSpecified {
            get {
                return this.impuestoFieldSpecified;
            }
            set {
                this.impuestoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IdOperacionesTrascendenciaTributariaType ClaveRegimen {
            get {
                return this.claveRegimenField;
            }
            set {
                this.claveRegimenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClaveRegimenSpecified {
            get {
                return this.claveRegimenFieldSpecified;
            }
            set {
                this.claveRegimenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CalificacionOperacion", typeof(CalificacionOperacionType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("OperacionExenta", typeof(OperacionExentaType), Order=2)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TipoImpositivo {
            get {
                return this.tipoImpositivoField;
            }
            set {
                this.tipoImpositivoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string BaseImponibleOimporteNoSujeto {
            get {
                return this.baseImponibleOimporteNoSujetoField;
            }
            set {
                this.baseImponibleOimporteNoSujetoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string BaseImponibleACoste {
            get {
                return this.baseImponibleACosteField;
            }
            set {
                this.baseImponibleACosteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CuotaRepercutida {
            get {
                return this.cuotaRepercutidaField;
            }
            set {
                this.cuotaRepercutidaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string TipoRecargoEquivalencia {
            get {
                return this.tipoRecargoEquivalenciaField;
            }
            set {
                this.tipoRecargoEquivalenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string CuotaRecargoEquivalencia {
            get {
                return this.cuotaRecargoEquivalenciaField;
            }
            set {
                this.cuotaRecargoEquivalenciaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
    public class EncadenamientoFacturaAnteriorType {
        
        private string iDEmisorFacturaField;
        
        private string numSerieFacturaField;
        
        private string fechaExpedicionFacturaField;
        
        private string huellaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IDEmisorFactura {
            get {
                return this.iDEmisorFacturaField;
            }
            set {
                this.iDEmisorFacturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string NumSerieFactura {
            get {
                return this.numSerieFacturaField;
            }
            set {
                this.numSerieFacturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string FechaExpedicionFactura {
            get {
                return this.fechaExpedicionFacturaField;
            }
            set {
                this.fechaExpedicionFacturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Huella {
            get {
                return this.huellaField;
            }
            set {
                this.huellaField = value;
            }
        }
    }
}
