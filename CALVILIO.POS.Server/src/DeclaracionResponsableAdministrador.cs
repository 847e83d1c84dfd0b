using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
//
// Este código se ha generado automáticamente.
//

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class RegistroDuplicadoType {
    
    private string idPeticionRegistroDuplicadoField;
    
    private EstadoRegistroSFType estadoRegistroDuplicadoField;
    
    private string codigoErrorRegistroField;
    
    private string descripcionErrorRegistroField;

    [XmlElementAttribute(Order=0)]
    public string IdPeticionRegistroDuplicado {
        get {
            return this.idPeticionRegistroDuplicadoField;
        }
        set {
            this.idPeticionRegistroDuplicadoField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public EstadoRegistroSFType EstadoRegistroDuplicado {
        get {
            return this.estadoRegistroDuplicadoField;
        }
        set {
            this.estadoRegistroDuplicadoField = value;
        }
    }
    
    [XmlElementAttribute(DataType="integer", Order=2)]
    public string CodigoErrorRegistro {
        get {
            return this.codigoErrorRegistroField;
        }
        set {
            this.codigoErrorRegistroField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public string DescripcionErrorRegistro {
        get {
            return this.descripcionErrorRegistroField;
        }
        set {
            this.descripcionErrorRegistroField = value;
        }
    }
}

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
[XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public class OperacionType {
    
    private TipoOperacionType tipoOperacionField;
    
    private SubsanacionType subsanacionField;
    
    private bool subsanacionFieldSpecified;
    
    private RechazoPrevioType rechazoPrevioField;
    
    private bool rechazoPrevioFieldSpecified;
    
    private SinRegistroPrevioType sinRegistroPrevioField;
    
    private bool sinRegistroPrevioFieldSpecified;

    [XmlElementAttribute(Order=0)]
    public TipoOperacionType TipoOperacion {
        get {
            return this.tipoOperacionField;
        }
        set {
            this.tipoOperacionField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public SubsanacionType Subsanacion {
        get {
            return this.subsanacionField;
        }
        set {
            this.subsanacionField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool SubsanacionSpecified {
        get {
            return this.subsanacionFieldSpecified;
        }
        set {
            this.subsanacionFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public RechazoPrevioType RechazoPrevio {
        get {
            return this.rechazoPrevioField;
        }
        set {
            this.rechazoPrevioField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool RechazoPrevioSpecified {
        get {
            return this.rechazoPrevioFieldSpecified;
        }
        set {
            this.rechazoPrevioFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public SinRegistroPrevioType SinRegistroPrevio {
        get {
            return this.sinRegistroPrevioField;
        }
        set {
            this.sinRegistroPrevioField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool SinRegistroPrevioSpecified {
        get {
            return this.sinRegistroPrevioFieldSpecified;
        }
        set {
            this.sinRegistroPrevioFieldSpecified = value;
        }
    }
}
