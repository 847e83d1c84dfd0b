// Message contracts of ActivationWebServiceSoap: each operation's request and response are sent
// unwrapped, so the body member is the document/literal element named after the operation
// (request) or the operation plus "Response" (response), in the service namespace. The request
// bodies are the *RequestBody classes; the response bodies below carry the operation's result.

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class ActivateRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.ActivateRequestBody Body;
    
    public ActivateRequest()
    {
    }
    
    public ActivateRequest(www.calvilio.es.ActivateRequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class ActivateResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="ActivateResponse", Namespace="http://www.calvilio.es/", Order=0)]
    public ActivateResponseBody Body;
    
    public ActivateResponse()
    {
    }
    
    public ActivateResponse(ActivateResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class ActivateResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult ActivateResult;
    
    public ActivateResponseBody()
    {
    }
    
    public ActivateResponseBody(www.calvilio.es.ActivationResult ActivateResult)
    {
        this.ActivateResult = ActivateResult;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v2Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v2", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.Activate_v2RequestBody Body;
    
    public Activate_v2Request()
    {
    }
    
    public Activate_v2Request(www.calvilio.es.Activate_v2RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v2Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v2Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Activate_v2ResponseBody Body;
    
    public Activate_v2Response()
    {
    }
    
    public Activate_v2Response(Activate_v2ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Activate_v2ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult Activate_v2Result;
    
    public Activate_v2ResponseBody()
    {
    }
    
    public Activate_v2ResponseBody(www.calvilio.es.ActivationResult Activate_v2Result)
    {
        this.Activate_v2Result = Activate_v2Result;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class ActivateModuleRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="ActivateModule", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.ActivateModuleRequestBody Body;
    
    public ActivateModuleRequest()
    {
    }
    
    public ActivateModuleRequest(www.calvilio.es.ActivateModuleRequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class ActivateModuleResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="ActivateModuleResponse", Namespace="http://www.calvilio.es/", Order=0)]
    public ActivateModuleResponseBody Body;
    
    public ActivateModuleResponse()
    {
    }
    
    public ActivateModuleResponse(ActivateModuleResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class ActivateModuleResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult ActivateModuleResult;
    
    public ActivateModuleResponseBody()
    {
    }
    
    public ActivateModuleResponseBody(www.calvilio.es.ActivationResult ActivateModuleResult)
    {
        this.ActivateModuleResult = ActivateModuleResult;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v3Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v3", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.Activate_v3RequestBody Body;
    
    public Activate_v3Request()
    {
    }
    
    public Activate_v3Request(www.calvilio.es.Activate_v3RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v3Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v3Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Activate_v3ResponseBody Body;
    
    public Activate_v3Response()
    {
    }
    
    public Activate_v3Response(Activate_v3ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Activate_v3ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult Activate_v3Result;
    
    public Activate_v3ResponseBody()
    {
    }
    
    public Activate_v3ResponseBody(www.calvilio.es.ActivationResult Activate_v3Result)
    {
        this.Activate_v3Result = Activate_v3Result;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v4Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v4", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.Activate_v4RequestBody Body;
    
    public Activate_v4Request()
    {
    }
    
    public Activate_v4Request(www.calvilio.es.Activate_v4RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v4Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v4Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Activate_v4ResponseBody Body;
    
    public Activate_v4Response()
    {
    }
    
    public Activate_v4Response(Activate_v4ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Activate_v4ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult Activate_v4Result;
    
    public Activate_v4ResponseBody()
    {
    }
    
    public Activate_v4ResponseBody(www.calvilio.es.ActivationResult Activate_v4Result)
    {
        this.Activate_v4Result = Activate_v4Result;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v5Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v5", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.Activate_v5RequestBody Body;
    
    public Activate_v5Request()
    {
    }
    
    public Activate_v5Request(www.calvilio.es.Activate_v5RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v5Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v5Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Activate_v5ResponseBody Body;
    
    public Activate_v5Response()
    {
    }
    
    public Activate_v5Response(Activate_v5ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Activate_v5ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult Activate_v5Result;
    
    public Activate_v5ResponseBody()
    {
    }
    
    public Activate_v5ResponseBody(www.calvilio.es.ActivationResult Activate_v5Result)
    {
        this.Activate_v5Result = Activate_v5Result;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v6Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v6", Namespace="http://www.calvilio.es/", Order=0)]
    public www.calvilio.es.Activate_v6RequestBody Body;
    
    public Activate_v6Request()
    {
    }
    
    public Activate_v6Request(www.calvilio.es.Activate_v6RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Activate_v6Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Activate_v6Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Activate_v6ResponseBody Body;
    
    public Activate_v6Response()
    {
    }
    
    public Activate_v6Response(Activate_v6ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Activate_v6ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ActivationResult Activate_v6Result;
    
    public Activate_v6ResponseBody()
    {
    }
    
    public Activate_v6ResponseBody(www.calvilio.es.ActivationResult Activate_v6Result)
    {
        this.Activate_v6Result = Activate_v6Result;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class RevalidateRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Revalidate", Namespace="http://www.calvilio.es/", Order=0)]
    public RevalidateRequestBody Body;
    
    public RevalidateRequest()
    {
    }
    
    public RevalidateRequest(RevalidateRequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class RevalidateResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="RevalidateResponse", Namespace="http://www.calvilio.es/", Order=0)]
    public RevalidateResponseBody Body;
    
    public RevalidateResponse()
    {
    }
    
    public RevalidateResponse(RevalidateResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class RevalidateResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.RevalidationResult RevalidateResult;
    
    public RevalidateResponseBody()
    {
    }
    
    public RevalidateResponseBody(www.calvilio.es.RevalidationResult RevalidateResult)
    {
        this.RevalidateResult = RevalidateResult;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Revalidate_v2Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Revalidate_v2", Namespace="http://www.calvilio.es/", Order=0)]
    public Revalidate_v2RequestBody Body;
    
    public Revalidate_v2Request()
    {
    }
    
    public Revalidate_v2Request(Revalidate_v2RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Revalidate_v2Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Revalidate_v2Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Revalidate_v2ResponseBody Body;
    
    public Revalidate_v2Response()
    {
    }
    
    public Revalidate_v2Response(Revalidate_v2ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Revalidate_v2ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.RevalidationResult Revalidate_v2Result;
    
    public Revalidate_v2ResponseBody()
    {
    }
    
    public Revalidate_v2ResponseBody(www.calvilio.es.RevalidationResult Revalidate_v2Result)
    {
        this.Revalidate_v2Result = Revalidate_v2Result;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class UpgradeRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Upgrade", Namespace="http://www.calvilio.es/", Order=0)]
    public UpgradeRequestBody Body;
    
    public UpgradeRequest()
    {
    }
    
    public UpgradeRequest(UpgradeRequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class UpgradeResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="UpgradeResponse", Namespace="http://www.calvilio.es/", Order=0)]
    public UpgradeResponseBody Body;
    
    public UpgradeResponse()
    {
    }
    
    public UpgradeResponse(UpgradeResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class UpgradeResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.UpgradeResult UpgradeResult;
    
    public UpgradeResponseBody()
    {
    }
    
    public UpgradeResponseBody(www.calvilio.es.UpgradeResult UpgradeResult)
    {
        this.UpgradeResult = UpgradeResult;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Upgrade_v2Request
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Upgrade_v2", Namespace="http://www.calvilio.es/", Order=0)]
    public Upgrade_v2RequestBody Body;
    
    public Upgrade_v2Request()
    {
    }
    
    public Upgrade_v2Request(Upgrade_v2RequestBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class Upgrade_v2Response
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="Upgrade_v2Response", Namespace="http://www.calvilio.es/", Order=0)]
    public Upgrade_v2ResponseBody Body;
    
    public Upgrade_v2Response()
    {
    }
    
    public Upgrade_v2Response(Upgrade_v2ResponseBody Body)
    {
        this.Body = Body;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Upgrade_v2ResponseBody
{
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.UpgradeResult Upgrade_v2Result;
    
    public Upgrade_v2ResponseBody()
    {
    }
    
    public Upgrade_v2ResponseBody(www.calvilio.es.UpgradeResult Upgrade_v2Result)
    {
        this.Upgrade_v2Result = Upgrade_v2Result;
    }
}
