namespace CALVILIO.POS.Server.VerifactuService {
    
    // Contrato del servicio de Veri*Factu y mensajes que usa sfPortTypeVerifactuClient
    // (VeriFactuService.cs), que no estaban en ningún fichero.
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
        "at/tike/cont/ws/SistemaFacturacion.wsdl", ConfigurationName="VerifactuService.sfPortTypeVerifactu")]
    public interface sfPortTypeVerifactu {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RegFactuSistemaFacturacionResponse RegFactuSistemaFacturacion(RegFactuSistemaFacturacionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<RegFactuSistemaFacturacionResponse> RegFactuSistemaFacturacionAsync(RegFactuSistemaFacturacionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConsultaFactuSistemaFacturacionResponse ConsultaFactuSistemaFacturacion(ConsultaFactuSistemaFacturacionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<ConsultaFactuSistemaFacturacionResponse> ConsultaFactuSistemaFacturacionAsync(ConsultaFactuSistemaFacturacionRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegFactuSistemaFacturacionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
            "at/tike/cont/ws/SuministroLR.xsd", Order=0)]
        public RegFactuSistemaFacturacion RegFactuSistemaFacturacion;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegFactuSistemaFacturacionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
            "at/tike/cont/ws/RespuestaSuministro.xsd", Order=0)]
        public RespuestaRegFactuSistemaFacturacionType RespuestaRegFactuSistemaFacturacion;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ConsultaFactuSistemaFacturacionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
            "at/tike/cont/ws/ConsultaLR.xsd", Order=0)]
        public ConsultaFactuSistemaFacturacionType ConsultaFactuSistemaFacturacion;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ConsultaFactuSistemaFacturacionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/ae" +
            "at/tike/cont/ws/RespuestaConsultaLR.xsd", Order=0)]
        public RespuestaConsultaFactuSistemaFacturacionType RespuestaConsultaFactuSistemaFacturacion;
    }
}
