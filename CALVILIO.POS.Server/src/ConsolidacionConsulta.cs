using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using CALVILIO.POS.Server.VerifactuService;
using Server.TicketBai.RespuestaSuministro;
//
// Este código se ha generado automáticamente.
//

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public class RegistroRespuestaConsultaRegFacturacionType {
    
    private IDFacturaExpedidaType iDFacturaField;
    
    private RespuestaDatosRegistroFacturacionType datosRegistroFacturacionField;
    
    private DatosPresentacion2Type datosPresentacionField;
    
    private EstadoRegFactuType estadoRegistroField;

    [XmlElementAttribute(Order=0)]
    public IDFacturaExpedidaType IDFactura {
        get {
            return this.iDFacturaField;
        }
        set {
            this.iDFacturaField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public RespuestaDatosRegistroFacturacionType DatosRegistroFacturacion {
        get {
            return this.datosRegistroFacturacionField;
        }
        set {
            this.datosRegistroFacturacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public DatosPresentacion2Type DatosPresentacion {
        get {
            return this.datosPresentacionField;
        }
        set {
            this.datosPresentacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public EstadoRegFactuType EstadoRegistro {
        get {
            return this.estadoRegistroField;
        }
        set {
            this.estadoRegistroField = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlIncludeAttribute(typeof(RespuestaConsultaFactuSistemaFacturacionType))]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public class RespuestaConsultaType {
    
    private CabeceraConsultaSf cabeceraField;
    
    private RespuestaConsultaTypePeriodoImputacion periodoImputacionField;
    
    private IndicadorPaginacionType indicadorPaginacionField;
    
    private ResultadoConsultaType resultadoConsultaField;

    [XmlElementAttribute(Order=0)]
    public CabeceraConsultaSf Cabecera {
        get {
            return this.cabeceraField;
        }
        set {
            this.cabeceraField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public RespuestaConsultaTypePeriodoImputacion PeriodoImputacion {
        get {
            return this.periodoImputacionField;
        }
        set {
            this.periodoImputacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public IndicadorPaginacionType IndicadorPaginacion {
        get {
            return this.indicadorPaginacionField;
        }
        set {
            this.indicadorPaginacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public ResultadoConsultaType ResultadoConsulta {
        get {
            return this.resultadoConsultaField;
        }
        set {
            this.resultadoConsultaField = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class CabeceraConsultaSf {
    
    private VersionType iDVersionField;
    
    private object itemField;
    
    private IndicadorRepresentanteType indicadorRepresentanteField;
    
    private bool indicadorRepresentanteFieldSpecified;

    [XmlElementAttribute(Order=0)]
    public VersionType IDVersion {
        get {
            return this.iDVersionField;
        }
        set {
            this.iDVersionField = value;
        }
    }
    
    [XmlElementAttribute("Destinatario", typeof(PersonaFisicaJuridicaESType), Order=1)]
    [XmlElementAttribute("ObligadoEmision", typeof(ObligadoEmisionConsultaType), Order=1)]
    public object Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public IndicadorRepresentanteType IndicadorRepresentante {
        get {
            return this.indicadorRepresentanteField;
        }
        set {
            this.indicadorRepresentanteField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool IndicadorRepresentanteSpecified {
        get {
            return this.indicadorRepresentanteFieldSpecified;
        }
        set {
            this.indicadorRepresentanteFieldSpecified = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public class DatosAdicionalesRespuestaType {
    
    private MostrarNombreRazonEmisorType mostrarNombreRazonEmisorField;
    
    private bool mostrarNombreRazonEmisorFieldSpecified;
    
    private MostrarSistemaInformaticoType mostrarSistemaInformaticoField;
    
    private bool mostrarSistemaInformaticoFieldSpecified;

    [XmlElementAttribute(Order=0)]
    public MostrarNombreRazonEmisorType MostrarNombreRazonEmisor {
        get {
            return this.mostrarNombreRazonEmisorField;
        }
        set {
            this.mostrarNombreRazonEmisorField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool MostrarNombreRazonEmisorSpecified {
        get {
            return this.mostrarNombreRazonEmisorFieldSpecified;
        }
        set {
            this.mostrarNombreRazonEmisorFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public MostrarSistemaInformaticoType MostrarSistemaInformatico {
        get {
            return this.mostrarSistemaInformaticoField;
        }
        set {
            this.mostrarSistemaInformaticoField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool MostrarSistemaInformaticoSpecified {
        get {
            return this.mostrarSistemaInformaticoFieldSpecified;
        }
        set {
            this.mostrarSistemaInformaticoFieldSpecified = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class SistemaInformaticoConsultaType {
    
    private string nombreRazonField;
    
    private object itemField;
    
    private string nombreSistemaInformaticoField;
    
    private string idSistemaInformaticoField;
    
    private string versionField;
    
    private string numeroInstalacionField;
    
    private SiNoType tipoUsoPosibleSoloVerifactuField;
    
    private bool tipoUsoPosibleSoloVerifactuFieldSpecified;
    
    private SiNoType tipoUsoPosibleMultiOTField;
    
    private bool tipoUsoPosibleMultiOTFieldSpecified;
    
    private SiNoType indicadorMultiplesOTField;
    
    private bool indicadorMultiplesOTFieldSpecified;

    [XmlElementAttribute(Order=0)]
    public string NombreRazon {
        get {
            return this.nombreRazonField;
        }
        set {
            this.nombreRazonField = value;
        }
    }
    
    [XmlElementAttribute("IDOtro", typeof(IDOtroType), Order=1)]
    [XmlElementAttribute("NIF", typeof(string), Order=1)]
    public object Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public string NombreSistemaInformatico {
        get {
            return this.nombreSistemaInformaticoField;
        }
        set {
            this.nombreSistemaInformaticoField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public string IdSistemaInformatico {
        get {
            return this.idSistemaInformaticoField;
        }
        set {
            this.idSistemaInformaticoField = value;
        }
    }
    
    [XmlElementAttribute(Order=4)]
    public string Version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    [XmlElementAttribute(Order=5)]
    public string NumeroInstalacion {
        get {
            return this.numeroInstalacionField;
        }
        set {
            this.numeroInstalacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=6)]
    public SiNoType TipoUsoPosibleSoloVerifactu {
        get {
            return this.tipoUsoPosibleSoloVerifactuField;
        }
        set {
            this.tipoUsoPosibleSoloVerifactuField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool TipoUsoPosibleSoloVerifactuSpecified {
        get {
            return this.tipoUsoPosibleSoloVerifactuFieldSpecified;
        }
        set {
            this.tipoUsoPosibleSoloVerifactuFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=7)]
    public SiNoType TipoUsoPosibleMultiOT {
        get {
            return this.tipoUsoPosibleMultiOTField;
        }
        set {
            this.tipoUsoPosibleMultiOTField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool TipoUsoPosibleMultiOTSpecified {
        get {
            return this.tipoUsoPosibleMultiOTFieldSpecified;
        }
        set {
            this.tipoUsoPosibleMultiOTFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=8)]
    public SiNoType IndicadorMultiplesOT {
        get {
            return this.indicadorMultiplesOTField;
        }
        set {
            this.indicadorMultiplesOTField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool IndicadorMultiplesOTSpecified {
        get {
            return this.indicadorMultiplesOTFieldSpecified;
        }
        set {
            this.indicadorMultiplesOTFieldSpecified = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public class LRFiltroRegFacturacionType {
    
    private PeriodoImputacionType periodoImputacionField;
    
    private string numSerieFacturaField;
    
    private ContraparteConsultaType contraparteField;
    
    private FechaExpedicionConsultaType fechaExpedicionFacturaField;
    
    private SistemaInformaticoConsultaType sistemaInformaticoField;
    
    private string refExternaField;
    
    private IDFacturaExpedidaBCType clavePaginacionField;

    [XmlElementAttribute(Order=0)]
    public PeriodoImputacionType PeriodoImputacion {
        get {
            return this.periodoImputacionField;
        }
        set {
            this.periodoImputacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public string NumSerieFactura {
        get {
            return this.numSerieFacturaField;
        }
        set {
            this.numSerieFacturaField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public ContraparteConsultaType Contraparte {
        get {
            return this.contraparteField;
        }
        set {
            this.contraparteField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public FechaExpedicionConsultaType FechaExpedicionFactura {
        get {
            return this.fechaExpedicionFacturaField;
        }
        set {
            this.fechaExpedicionFacturaField = value;
        }
    }
    
    [XmlElementAttribute(Order=4)]
    public SistemaInformaticoConsultaType SistemaInformatico {
        get {
            return this.sistemaInformaticoField;
        }
        set {
            this.sistemaInformaticoField = value;
        }
    }
    
    [XmlElementAttribute(Order=5)]
    public string RefExterna {
        get {
            return this.refExternaField;
        }
        set {
            this.refExternaField = value;
        }
    }
    
    [XmlElementAttribute(Order=6)]
    public IDFacturaExpedidaBCType ClavePaginacion {
        get {
            return this.clavePaginacionField;
        }
        set {
            this.clavePaginacionField = value;
        }
    }
}
