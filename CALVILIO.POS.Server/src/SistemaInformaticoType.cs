using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using CALVILIO.POS.Server.VerifactuService;
//
// Este código se ha generado automáticamente.
//

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class SistemaInformaticoType {
    
    private string nombreRazonField;
    
    private object itemField;
    
    private string nombreSistemaInformaticoField;
    
    private string idSistemaInformaticoField;
    
    private string versionField;
    
    private string numeroInstalacionField;
    
    private SiNoType tipoUsoPosibleSoloVerifactuField;
    
    private SiNoType tipoUsoPosibleMultiOTField;
    
    private SiNoType indicadorMultiplesOTField;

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
    
    [XmlElementAttribute(Order=7)]
    public SiNoType TipoUsoPosibleMultiOT {
        get {
            return this.tipoUsoPosibleMultiOTField;
        }
        set {
            this.tipoUsoPosibleMultiOTField = value;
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
}
