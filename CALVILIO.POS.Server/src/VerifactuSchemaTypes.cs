using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using CALVILIO.POS.Server.VerifactuService;
//
// Tipos de los esquemas de Veri*Factu (SuministroInformacion, SuministroLR, RespuestaSuministro,
// ConsultaLR, RespuestaConsultaLR y xmldsig) que usan las clases generadas de al lado y que no
// estaban en ningún fichero. Sólo llevan los miembros que se usan.
//

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum VersionType {
    
    [XmlEnumAttribute("1.0")]
    Item10,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum SiNoType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum SubsanacionType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum RechazoPrevioType {
    
    N,
    
    S,
    
    X,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum RechazoPrevioAnulacionType {
    
    N,
    
    S,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum SinRegistroPrevioType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum GeneradoPorType {
    
    E,
    
    D,
    
    T,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum ClaveTipoFacturaType {
    
    F1,
    
    F2,
    
    R1,
    
    R2,
    
    R3,
    
    R4,
    
    R5,
    
    F3,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum ClaveTipoRectificativaType {
    
    S,
    
    I,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum SimplificadaCualificadaType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum CompletaSinDestinatarioType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum MacrodatoType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum TercerosODestinatarioType {
    
    D,
    
    T,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum CuponType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum TipoHuellaType {
    
    [XmlEnumAttribute("01")]
    Item01,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum ImpuestoType {
    
    [XmlEnumAttribute("01")]
    Item01,
    
    [XmlEnumAttribute("02")]
    Item02,
    
    [XmlEnumAttribute("03")]
    Item03,
    
    [XmlEnumAttribute("05")]
    Item05,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum CalificacionOperacionType {
    
    S1,
    
    S2,
    
    N1,
    
    N2,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum OperacionExentaType {
    
    E1,
    
    E2,
    
    E3,
    
    E4,
    
    E5,
    
    E6,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum PersonaFisicaJuridicaIDTypeType {
    
    [XmlEnumAttribute("02")]
    Item02,
    
    [XmlEnumAttribute("03")]
    Item03,
    
    [XmlEnumAttribute("04")]
    Item04,
    
    [XmlEnumAttribute("05")]
    Item05,
    
    [XmlEnumAttribute("06")]
    Item06,
    
    [XmlEnumAttribute("07")]
    Item07,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum PrimerRegistroCadenaType {
    
    S,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum IncidenciaType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum FinRequerimientoType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum TipoOperacionType {
    
    Alta,
    
    Anulacion,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum EstadoRegistroSFType {
    
    Correcta,
    
    AceptadaConErrores,
    
    Anulada,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaSuministro.xsd")]
public enum EstadoEnvioType {
    
    Correcto,
    
    ParcialmenteCorrecto,
    
    Incorrecto,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaSuministro.xsd")]
public enum EstadoRegistroType {
    
    Correcto,
    
    AceptadoConErrores,
    
    Incorrecto,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public enum EstadoRegistroType1 {
    
    Correcta,
    
    AceptadaConErrores,
    
    Anulada,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public enum ResultadoConsultaType {
    
    ConDatos,
    
    SinDatos,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public enum IndicadorPaginacionType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public enum IndicadorRepresentanteType {
    
    S,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public enum MostrarNombreRazonEmisorType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public enum MostrarSistemaInformaticoType {
    
    S,
    
    N,
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class PersonaFisicaJuridicaType {
    
    private string nombreRazonField;
    
    private object itemField;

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
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class PersonaFisicaJuridicaESType {

    [XmlElementAttribute(Order=0)]
    public string NombreRazon { get; set; }

    [XmlElementAttribute(Order=1)]
    public string NIF { get; set; }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class IDFacturaExpedidaType {
    
    private string iDEmisorFacturaField;
    
    private string numSerieFacturaField;
    
    private string fechaExpedicionFacturaField;

    [XmlElementAttribute(Order=0)]
    public string IDEmisorFactura {
        get {
            return this.iDEmisorFacturaField;
        }
        set {
            this.iDEmisorFacturaField = value;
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
    public string FechaExpedicionFactura {
        get {
            return this.fechaExpedicionFacturaField;
        }
        set {
            this.fechaExpedicionFacturaField = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class IDFacturaExpedidaBCType {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class RegistroFacturacionAltaTypeEncadenamiento {
    
    private object itemField;

    [XmlElementAttribute("PrimerRegistro", typeof(PrimerRegistroCadenaType), Order=0)]
    [XmlElementAttribute("RegistroAnterior", typeof(EncadenamientoFacturaAnteriorType), Order=0)]
    public object Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class RegistroFacturacionAnulacionTypeEncadenamiento {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public class RespuestaDatosRegistroFacturacionTypeEncadenamiento {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroLR.xsd")]
public class RegistroFacturaType {
    
    private object itemField;

    [XmlElementAttribute("RegistroAlta", typeof(RegistroFacturacionAltaType), Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd", Order=0)]
    [XmlElementAttribute("RegistroAnulacion", typeof(RegistroFacturacionAnulacionType), Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd", Order=0)]
    public object Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroLR.xsd")]
[XmlRootAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroLR.xsd", IsNullable=false)]
public class RegFactuSistemaFacturacion {

    [XmlElementAttribute(Order=0)]
    public Server.TicketBai.SuministroInformacion.CabeceraType Cabecera { get; set; }

    [XmlElementAttribute("RegistroFactura", Order=1)]
    public RegistroFacturaType[] RegistroFactura { get; set; }
}

// The root names the body element for Mono, whose message formatter takes it from the type
// rather than from the message contract's member.
[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaSuministro.xsd")]
[XmlRootAttribute("RespuestaRegFactuSistemaFacturacion", Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaSuministro.xsd")]
public class RespuestaRegFactuSistemaFacturacionType : RespuestaBaseType {

    [XmlElementAttribute("RespuestaLinea", Order=0)]
    public RespuestaExpedidaType[] RespuestaLinea { get; set; }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public class PeriodoImputacionType {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public class ContraparteConsultaType {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public class FechaExpedicionConsultaType {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/ConsultaLR.xsd")]
public class ObligadoEmisionConsultaType {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(AnonymousType=true, Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public class RespuestaConsultaTypePeriodoImputacion {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public class RespuestaConsultaFactuSistemaFacturacionType : RespuestaConsultaType {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/RespuestaConsultaLR.xsd")]
public class DatosPresentacion2Type {
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
public class SignatureType {
}

// Tomado de Server/TicketBai/RespuestaSuministro/RespuestaDatosRegistroFacturacionType.cs, que queda fuera
// de la compilación porque repite las clases de VerifactuService/.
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
