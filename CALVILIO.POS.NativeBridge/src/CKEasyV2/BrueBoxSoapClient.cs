using CALVILIO.POS.NativeBridge.BruebarModified;
using NativeBridge.Networking;
using Services.Cash;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
public partial class BrueBoxSoapClient : System.ServiceModel.ClientBase<BrueBoxPortType>
{
    
    public BrueBoxSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
    {
    }
    
    public StatusResponseType GetStatus(StatusRequestType StatusRequest)
    {
        GetStatusRequest inValue = new GetStatusRequest();
        inValue.StatusRequest = StatusRequest;
        GetStatusResponse retVal = base.Channel.GetStatus(inValue);
        return retVal.StatusResponse;
    }

    public ChangeResponseType ChangeOperation(ChangeRequestType ChangeRequest)
    {
        ChangeOperationRequest inValue = new ChangeOperationRequest();
        inValue.ChangeRequest = ChangeRequest;
        ChangeOperationResponse retVal = base.Channel.ChangeOperation(inValue);
        return retVal.ChangeResponse;
    }

    public ChangeCancelResponseType ChangeCancelOperation(ChangeCancelRequestType ChangeCancelRequest)
    {
        ChangeCancelOperationRequest inValue = new ChangeCancelOperationRequest();
        inValue.ChangeCancelRequest = ChangeCancelRequest;
        ChangeCancelOperationResponse retVal = base.Channel.ChangeCancelOperation(inValue);
        return retVal.ChangeCancelResponse;
    }

    public StartCashinResponseType StartCashinOperation(StartCashinRequestType StartCashinRequest)
    {
        StartCashinOperationRequest inValue = new StartCashinOperationRequest();
        inValue.StartCashinRequest = StartCashinRequest;
        StartCashinOperationResponse retVal = base.Channel.StartCashinOperation(inValue);
        return retVal.StartCashinResponse;
    }

    public EndCashinResponseType EndCashinOperation(EndCashinRequestType EndCashinRequest)
    {
        EndCashinOperationRequest inValue = new EndCashinOperationRequest();
        inValue.EndCashinRequest = EndCashinRequest;
        EndCashinOperationResponse retVal = base.Channel.EndCashinOperation(inValue);
        return retVal.EndCashinResponse;
    }

    public CashinCancelResponseType CashinCancelOperation(CashinCancelRequestType CashinCancelRequest)
    {
        CashinCancelOperationRequest inValue = new CashinCancelOperationRequest();
        inValue.CashinCancelRequest = CashinCancelRequest;
        CashinCancelOperationResponse retVal = base.Channel.CashinCancelOperation(inValue);
        return retVal.CashinCancelResponse;
    }

    public CashoutResponseType CashoutOperation(CashoutRequestType CashoutRequest)
    {
        CashoutOperationRequest inValue = new CashoutOperationRequest();
        inValue.CashoutRequest = CashoutRequest;
        CashoutOperationResponse retVal = base.Channel.CashoutOperation(inValue);
        return retVal.CashoutResponse;
    }

    public InventoryResponseType InventoryOperation(InventoryRequestType InventoryRequest)
    {
        InventoryOperationRequest inValue = new InventoryOperationRequest();
        inValue.InventoryRequest = InventoryRequest;
        InventoryOperationResponse retVal = base.Channel.InventoryOperation(inValue);
        return retVal.InventoryResponse;
    }

    public ResetResponseType ResetOperation(ResetRequestType ResetRequest)
    {
        ResetOperationRequest inValue = new ResetOperationRequest();
        inValue.ResetRequest = ResetRequest;
        ResetOperationResponse retVal = base.Channel.ResetOperation(inValue);
        return retVal.ResetResponse;
    }

    public CollectResponseType CollectOperation(CollectRequestType CollectRequest)
    {
        CollectOperationRequest inValue = new CollectOperationRequest();
        inValue.CollectRequest = CollectRequest;
        CollectOperationResponse retVal = base.Channel.CollectOperation(inValue);
        return retVal.CollectResponse;
    }

    public RegisterEventResponseType RegisterEventOperation(RegisterEventRequestType RegisterEventRequest)
    {
        RegisterEventOperationRequest inValue = new RegisterEventOperationRequest();
        inValue.RegisterEventRequest = RegisterEventRequest;
        RegisterEventOperationResponse retVal = base.Channel.RegisterEventOperation(inValue);
        return retVal.RegisterEventResponse;
    }

    public UnRegisterEventResponseType UnRegisterEventOperation(UnRegisterEventRequestType UnRegisterEventRequest)
    {
        UnRegisterEventOperationRequest inValue = new UnRegisterEventOperationRequest();
        inValue.UnRegisterEventRequest = UnRegisterEventRequest;
        UnRegisterEventOperationResponse retVal = base.Channel.UnRegisterEventOperation(inValue);
        return retVal.UnRegisterEventResponse;
    }

    public AdjustTimeResponseType AdjustTimeOperation(AdjustTimeRequestType AdjustTimeRequest)
    {
        AdjustTimeRequest inValue = new AdjustTimeRequest();
        inValue.AdjustTimeRequest1 = AdjustTimeRequest;
        AdjustTimeResponse retVal = base.Channel.AdjustTimeOperation(inValue);
        return retVal.AdjustTimeResponse1;
    }

    public UnLockUnitResponseType UnLockUnitOperation(UnLockUnitRequestType UnLockUnitRequest)
    {
        UnLockUnitOperationRequest inValue = new UnLockUnitOperationRequest();
        inValue.UnLockUnitRequest = UnLockUnitRequest;
        UnLockUnitOperationResponse retVal = base.Channel.UnLockUnitOperation(inValue);
        return retVal.UnLockUnitResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class OccupyOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public OccupyRequestType OccupyRequest;
    
    public OccupyOperationRequest()
    {
    }
    
    public OccupyOperationRequest(OccupyRequestType OccupyRequest)
    {
        this.OccupyRequest = OccupyRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class OccupyOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public OccupyResponseType OccupyResponse;
    
    public OccupyOperationResponse()
    {
    }
    
    public OccupyOperationResponse(OccupyResponseType OccupyResponse)
    {
        this.OccupyResponse = OccupyResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ReleaseOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ReleaseRequestType ReleaseRequest;
    
    public ReleaseOperationRequest()
    {
    }
    
    public ReleaseOperationRequest(ReleaseRequestType ReleaseRequest)
    {
        this.ReleaseRequest = ReleaseRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ReleaseOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ReleaseResponseType ReleaseResponse;
    
    public ReleaseOperationResponse()
    {
    }
    
    public ReleaseOperationResponse(ReleaseResponseType ReleaseResponse)
    {
        this.ReleaseResponse = ReleaseResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class GetStatusRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StatusRequestType StatusRequest;
    
    public GetStatusRequest()
    {
    }
    
    public GetStatusRequest(StatusRequestType StatusRequest)
    {
        this.StatusRequest = StatusRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class GetStatusResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StatusResponseType StatusResponse;
    
    public GetStatusResponse()
    {
    }
    
    public GetStatusResponse(StatusResponseType StatusResponse)
    {
        this.StatusResponse = StatusResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class OpenOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public OpenRequestType OpenRequest;
    
    public OpenOperationRequest()
    {
    }
    
    public OpenOperationRequest(OpenRequestType OpenRequest)
    {
        this.OpenRequest = OpenRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class OpenOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public OpenResponseType OpenResponse;
    
    public OpenOperationResponse()
    {
    }
    
    public OpenOperationResponse(OpenResponseType OpenResponse)
    {
        this.OpenResponse = OpenResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CloseOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CloseRequestType CloseRequest;
    
    public CloseOperationRequest()
    {
    }
    
    public CloseOperationRequest(CloseRequestType CloseRequest)
    {
        this.CloseRequest = CloseRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CloseOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CloseResponseType CloseResponse;
    
    public CloseOperationResponse()
    {
    }
    
    public CloseOperationResponse(CloseResponseType CloseResponse)
    {
        this.CloseResponse = CloseResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ChangeOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ChangeRequestType ChangeRequest;
    
    public ChangeOperationRequest()
    {
    }
    
    public ChangeOperationRequest(ChangeRequestType ChangeRequest)
    {
        this.ChangeRequest = ChangeRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ChangeOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ChangeResponseType ChangeResponse;
    
    public ChangeOperationResponse()
    {
    }
    
    public ChangeOperationResponse(ChangeResponseType ChangeResponse)
    {
        this.ChangeResponse = ChangeResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ChangeCancelOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ChangeCancelRequestType ChangeCancelRequest;
    
    public ChangeCancelOperationRequest()
    {
    }
    
    public ChangeCancelOperationRequest(ChangeCancelRequestType ChangeCancelRequest)
    {
        this.ChangeCancelRequest = ChangeCancelRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ChangeCancelOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ChangeCancelResponseType ChangeCancelResponse;
    
    public ChangeCancelOperationResponse()
    {
    }
    
    public ChangeCancelOperationResponse(ChangeCancelResponseType ChangeCancelResponse)
    {
        this.ChangeCancelResponse = ChangeCancelResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartCashinOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartCashinRequestType StartCashinRequest;
    
    public StartCashinOperationRequest()
    {
    }
    
    public StartCashinOperationRequest(StartCashinRequestType StartCashinRequest)
    {
        this.StartCashinRequest = StartCashinRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartCashinOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartCashinResponseType StartCashinResponse;
    
    public StartCashinOperationResponse()
    {
    }
    
    public StartCashinOperationResponse(StartCashinResponseType StartCashinResponse)
    {
        this.StartCashinResponse = StartCashinResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EndCashinOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EndCashinRequestType EndCashinRequest;
    
    public EndCashinOperationRequest()
    {
    }
    
    public EndCashinOperationRequest(EndCashinRequestType EndCashinRequest)
    {
        this.EndCashinRequest = EndCashinRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EndCashinOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EndCashinResponseType EndCashinResponse;
    
    public EndCashinOperationResponse()
    {
    }
    
    public EndCashinOperationResponse(EndCashinResponseType EndCashinResponse)
    {
        this.EndCashinResponse = EndCashinResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CashinCancelOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CashinCancelRequestType CashinCancelRequest;
    
    public CashinCancelOperationRequest()
    {
    }
    
    public CashinCancelOperationRequest(CashinCancelRequestType CashinCancelRequest)
    {
        this.CashinCancelRequest = CashinCancelRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CashinCancelOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CashinCancelResponseType CashinCancelResponse;
    
    public CashinCancelOperationResponse()
    {
    }
    
    public CashinCancelOperationResponse(CashinCancelResponseType CashinCancelResponse)
    {
        this.CashinCancelResponse = CashinCancelResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CashoutOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CashoutRequestType CashoutRequest;
    
    public CashoutOperationRequest()
    {
    }
    
    public CashoutOperationRequest(CashoutRequestType CashoutRequest)
    {
        this.CashoutRequest = CashoutRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CashoutOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CashoutResponseType CashoutResponse;
    
    public CashoutOperationResponse()
    {
    }
    
    public CashoutOperationResponse(CashoutResponseType CashoutResponse)
    {
        this.CashoutResponse = CashoutResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class InventoryOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public InventoryRequestType InventoryRequest;
    
    public InventoryOperationRequest()
    {
    }
    
    public InventoryOperationRequest(InventoryRequestType InventoryRequest)
    {
        this.InventoryRequest = InventoryRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class InventoryOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public InventoryResponseType InventoryResponse;
    
    public InventoryOperationResponse()
    {
    }
    
    public InventoryOperationResponse(InventoryResponseType InventoryResponse)
    {
        this.InventoryResponse = InventoryResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ResetOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ResetRequestType ResetRequest;
    
    public ResetOperationRequest()
    {
    }
    
    public ResetOperationRequest(ResetRequestType ResetRequest)
    {
        this.ResetRequest = ResetRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ResetOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ResetResponseType ResetResponse;
    
    public ResetOperationResponse()
    {
    }
    
    public ResetOperationResponse(ResetResponseType ResetResponse)
    {
        this.ResetResponse = ResetResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CollectOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CollectRequestType CollectRequest;
    
    public CollectOperationRequest()
    {
    }
    
    public CollectOperationRequest(CollectRequestType CollectRequest)
    {
        this.CollectRequest = CollectRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CollectOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CollectResponseType CollectResponse;
    
    public CollectOperationResponse()
    {
    }
    
    public CollectOperationResponse(CollectResponseType CollectResponse)
    {
        this.CollectResponse = CollectResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CounterClearOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CounterClearRequestType CounterClearRequest;
    
    public CounterClearOperationRequest()
    {
    }
    
    public CounterClearOperationRequest(CounterClearRequestType CounterClearRequest)
    {
        this.CounterClearRequest = CounterClearRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CounterClearOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CounterClearResponseType CounterClearResponse;
    
    public CounterClearOperationResponse()
    {
    }
    
    public CounterClearOperationResponse(CounterClearResponseType CounterClearResponse)
    {
        this.CounterClearResponse = CounterClearResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RegisterEventOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RegisterEventRequestType RegisterEventRequest;
    
    public RegisterEventOperationRequest()
    {
    }
    
    public RegisterEventOperationRequest(RegisterEventRequestType RegisterEventRequest)
    {
        this.RegisterEventRequest = RegisterEventRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RegisterEventOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RegisterEventResponseType RegisterEventResponse;
    
    public RegisterEventOperationResponse()
    {
    }
    
    public RegisterEventOperationResponse(RegisterEventResponseType RegisterEventResponse)
    {
        this.RegisterEventResponse = RegisterEventResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UnRegisterEventOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UnRegisterEventRequestType UnRegisterEventRequest;
    
    public UnRegisterEventOperationRequest()
    {
    }
    
    public UnRegisterEventOperationRequest(UnRegisterEventRequestType UnRegisterEventRequest)
    {
        this.UnRegisterEventRequest = UnRegisterEventRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UnRegisterEventOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UnRegisterEventResponseType UnRegisterEventResponse;
    
    public UnRegisterEventOperationResponse()
    {
    }
    
    public UnRegisterEventOperationResponse(UnRegisterEventResponseType UnRegisterEventResponse)
    {
        this.UnRegisterEventResponse = UnRegisterEventResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EventNotificationStatusOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EventNotificationStatusRequestType EventNotificationStatusRequest;
    
    public EventNotificationStatusOperationRequest()
    {
    }
    
    public EventNotificationStatusOperationRequest(EventNotificationStatusRequestType EventNotificationStatusRequest)
    {
        this.EventNotificationStatusRequest = EventNotificationStatusRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EventNotificationStatusOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EventNotificationStatusResponseType EventNotificationStatusResponse;
    
    public EventNotificationStatusOperationResponse()
    {
    }
    
    public EventNotificationStatusOperationResponse(EventNotificationStatusResponseType EventNotificationStatusResponse)
    {
        this.EventNotificationStatusResponse = EventNotificationStatusResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class LoginUserOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public LoginUserRequestType LoginUserRequest;
    
    public LoginUserOperationRequest()
    {
    }
    
    public LoginUserOperationRequest(LoginUserRequestType LoginUserRequest)
    {
        this.LoginUserRequest = LoginUserRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class LoginUserOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public LoginUserResponseType LoginUserResponse;
    
    public LoginUserOperationResponse()
    {
    }
    
    public LoginUserOperationResponse(LoginUserResponseType LoginUserResponse)
    {
        this.LoginUserResponse = LoginUserResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class LogioutUserOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public LogoutUserRequestType LogoutUserRequest;
    
    public LogioutUserOperationRequest()
    {
    }
    
    public LogioutUserOperationRequest(LogoutUserRequestType LogoutUserRequest)
    {
        this.LogoutUserRequest = LogoutUserRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class LogoutUserOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public LogoutUserResponseType LogoutUserResponse;
    
    public LogoutUserOperationResponse()
    {
    }
    
    public LogoutUserOperationResponse(LogoutUserResponseType LogoutUserResponse)
    {
        this.LogoutUserResponse = LogoutUserResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RomVersionOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RomVersionRequestType RomVersionRequest;
    
    public RomVersionOperationRequest()
    {
    }
    
    public RomVersionOperationRequest(RomVersionRequestType RomVersionRequest)
    {
        this.RomVersionRequest = RomVersionRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RomVersionOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RomVersionResponseType RomVersionResponse;
    
    public RomVersionOperationResponse()
    {
    }
    
    public RomVersionOperationResponse(RomVersionResponseType RomVersionResponse)
    {
        this.RomVersionResponse = RomVersionResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartDownloadOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartDownloadRequestType StartDownloadRequest;
    
    public StartDownloadOperationRequest()
    {
    }
    
    public StartDownloadOperationRequest(StartDownloadRequestType StartDownloadRequest)
    {
        this.StartDownloadRequest = StartDownloadRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartDownloadOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartDownloadResponseType StartDownloadResponse;
    
    public StartDownloadOperationResponse()
    {
    }
    
    public StartDownloadOperationResponse(StartDownloadResponseType StartDownloadResponse)
    {
        this.StartDownloadResponse = StartDownloadResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartLogreadOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartLogreadRequestType StartLogreadRequest;
    
    public StartLogreadOperationRequest()
    {
    }
    
    public StartLogreadOperationRequest(StartLogreadRequestType StartLogreadRequest)
    {
        this.StartLogreadRequest = StartLogreadRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartLogreadOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartLogreadResponseType StartLogreadResponse;
    
    public StartLogreadOperationResponse()
    {
    }
    
    public StartLogreadOperationResponse(StartLogreadResponseType StartLogreadResponse)
    {
        this.StartLogreadResponse = StartLogreadResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UpdateManualDepositTotalOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UpdateManualDepositTotalRequestType UpdateManualDepositTotalRequest;
    
    public UpdateManualDepositTotalOperationRequest()
    {
    }
    
    public UpdateManualDepositTotalOperationRequest(UpdateManualDepositTotalRequestType UpdateManualDepositTotalRequest)
    {
        this.UpdateManualDepositTotalRequest = UpdateManualDepositTotalRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UpdateManualDepositTotalOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UpdateManualDepositTotalResponseType UpdateManualDepositTotalResponse;
    
    public UpdateManualDepositTotalOperationResponse()
    {
    }
    
    public UpdateManualDepositTotalOperationResponse(UpdateManualDepositTotalResponseType UpdateManualDepositTotalResponse)
    {
        this.UpdateManualDepositTotalResponse = UpdateManualDepositTotalResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RefreshSalesTotalOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RefreshSalesTotalRequestType RefreshSalesTotalRequest;
    
    public RefreshSalesTotalOperationRequest()
    {
    }
    
    public RefreshSalesTotalOperationRequest(RefreshSalesTotalRequestType RefreshSalesTotalRequest)
    {
        this.RefreshSalesTotalRequest = RefreshSalesTotalRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RefreshSalesTotalOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RefreshSalesTotalResponseType RefreshSalesTotalResponse;
    
    public RefreshSalesTotalOperationResponse()
    {
    }
    
    public RefreshSalesTotalOperationResponse(RefreshSalesTotalResponseType RefreshSalesTotalResponse)
    {
        this.RefreshSalesTotalResponse = RefreshSalesTotalResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ReturnCashRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="ReturnCashRequest", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ReturnCashRequestType ReturnCashRequest1;
    
    public ReturnCashRequest()
    {
    }
    
    public ReturnCashRequest(ReturnCashRequestType ReturnCashRequest1)
    {
        this.ReturnCashRequest1 = ReturnCashRequest1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ReturnCashResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="ReturnCashResponse", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ReturnCashResponseType ReturnCashResponse1;
    
    public ReturnCashResponse()
    {
    }
    
    public ReturnCashResponse(ReturnCashResponseType ReturnCashResponse1)
    {
        this.ReturnCashResponse1 = ReturnCashResponse1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EnableDenomRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="EnableDenomRequest", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EnableDenomRequestType EnableDenomRequest1;
    
    public EnableDenomRequest()
    {
    }
    
    public EnableDenomRequest(EnableDenomRequestType EnableDenomRequest1)
    {
        this.EnableDenomRequest1 = EnableDenomRequest1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EnableDenomResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="EnableDenomResponse", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EnableDenomResponseType EnableDenomResponse1;
    
    public EnableDenomResponse()
    {
    }
    
    public EnableDenomResponse(EnableDenomResponseType EnableDenomResponse1)
    {
        this.EnableDenomResponse1 = EnableDenomResponse1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class DisableDenomRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="DisableDenomRequest", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public DisableDenomRequestType DisableDenomRequest1;
    
    public DisableDenomRequest()
    {
    }
    
    public DisableDenomRequest(DisableDenomRequestType DisableDenomRequest1)
    {
        this.DisableDenomRequest1 = DisableDenomRequest1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class DisableDenomResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="DisableDenomResponse", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public DisableDenomResponseType DisableDenomResponse1;
    
    public DisableDenomResponse()
    {
    }
    
    public DisableDenomResponse(DisableDenomResponseType DisableDenomResponse1)
    {
        this.DisableDenomResponse1 = DisableDenomResponse1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class PowerControlRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="PowerControlRequest", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public PowerControlRequestType PowerControlRequest1;
    
    public PowerControlRequest()
    {
    }
    
    public PowerControlRequest(PowerControlRequestType PowerControlRequest1)
    {
        this.PowerControlRequest1 = PowerControlRequest1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class PowerControlResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="PowerControlResponse", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public PowerControlResponseType PowerControlResponse1;
    
    public PowerControlResponse()
    {
    }
    
    public PowerControlResponse(PowerControlResponseType PowerControlResponse1)
    {
        this.PowerControlResponse1 = PowerControlResponse1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class AdjustTimeRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="AdjustTimeRequest", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public AdjustTimeRequestType AdjustTimeRequest1;
    
    public AdjustTimeRequest()
    {
    }
    
    public AdjustTimeRequest(AdjustTimeRequestType AdjustTimeRequest1)
    {
        this.AdjustTimeRequest1 = AdjustTimeRequest1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class AdjustTimeResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="AdjustTimeResponse", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public AdjustTimeResponseType AdjustTimeResponse1;
    
    public AdjustTimeResponse()
    {
    }
    
    public AdjustTimeResponse(AdjustTimeResponseType AdjustTimeResponse1)
    {
        this.AdjustTimeResponse1 = AdjustTimeResponse1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartReplenishmentFromEntranceOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartReplenishmentFromEntranceRequestType StartReplenishmentFromEntranceRequest;
    
    public StartReplenishmentFromEntranceOperationRequest()
    {
    }
    
    public StartReplenishmentFromEntranceOperationRequest(StartReplenishmentFromEntranceRequestType StartReplenishmentFromEntranceRequest)
    {
        this.StartReplenishmentFromEntranceRequest = StartReplenishmentFromEntranceRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartReplenishmentFromEntranceOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartReplenishmentFromEntranceResponseType StartReplenishmentFromEntranceResponse;
    
    public StartReplenishmentFromEntranceOperationResponse()
    {
    }
    
    public StartReplenishmentFromEntranceOperationResponse(StartReplenishmentFromEntranceResponseType StartReplenishmentFromEntranceResponse)
    {
        this.StartReplenishmentFromEntranceResponse = StartReplenishmentFromEntranceResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EndReplenishmentFromEntranceOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EndReplenishmentFromEntranceRequestType EndReplenishmentFromEntranceRequest;
    
    public EndReplenishmentFromEntranceOperationRequest()
    {
    }
    
    public EndReplenishmentFromEntranceOperationRequest(EndReplenishmentFromEntranceRequestType EndReplenishmentFromEntranceRequest)
    {
        this.EndReplenishmentFromEntranceRequest = EndReplenishmentFromEntranceRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EndReplenishmentFromEntranceOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EndReplenishmentFromEntranceResponseType EndReplenishmentFromEntranceResponse;
    
    public EndReplenishmentFromEntranceOperationResponse()
    {
    }
    
    public EndReplenishmentFromEntranceOperationResponse(EndReplenishmentFromEntranceResponseType EndReplenishmentFromEntranceResponse)
    {
        this.EndReplenishmentFromEntranceResponse = EndReplenishmentFromEntranceResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ReplenishmentFromEntranceCancelOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ReplenishmentFromEntranceCancelRequestType ReplenishmentFromEntranceCancelRequest;
    
    public ReplenishmentFromEntranceCancelOperationRequest()
    {
    }
    
    public ReplenishmentFromEntranceCancelOperationRequest(ReplenishmentFromEntranceCancelRequestType ReplenishmentFromEntranceCancelRequest)
    {
        this.ReplenishmentFromEntranceCancelRequest = ReplenishmentFromEntranceCancelRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class ReplenishmentFromEntranceCancelOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public ReplenishmentFromEntranceCancelResponseType ReplenishmentFromEntranceCancelResponse;
    
    public ReplenishmentFromEntranceCancelOperationResponse()
    {
    }
    
    public ReplenishmentFromEntranceCancelOperationResponse(ReplenishmentFromEntranceCancelResponseType ReplenishmentFromEntranceCancelResponse)
    {
        this.ReplenishmentFromEntranceCancelResponse = ReplenishmentFromEntranceCancelResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartReplenishmentFromCassetteOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartReplenishmentFromCassetteRequestType StartReplenishmentFromCassetteRequest;
    
    public StartReplenishmentFromCassetteOperationRequest()
    {
    }
    
    public StartReplenishmentFromCassetteOperationRequest(StartReplenishmentFromCassetteRequestType StartReplenishmentFromCassetteRequest)
    {
        this.StartReplenishmentFromCassetteRequest = StartReplenishmentFromCassetteRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class StartReplenishmentFromCassetteOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public StartReplenishmentFromCassetteResponseType StartReplenishmentFromCassetteResponse;
    
    public StartReplenishmentFromCassetteOperationResponse()
    {
    }
    
    public StartReplenishmentFromCassetteOperationResponse(StartReplenishmentFromCassetteResponseType StartReplenishmentFromCassetteResponse)
    {
        this.StartReplenishmentFromCassetteResponse = StartReplenishmentFromCassetteResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EndReplenishmentFromCassetteOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EndReplenishmentFromCassetteRequestType EndReplenishmentFromCassetteRequest;
    
    public EndReplenishmentFromCassetteOperationRequest()
    {
    }
    
    public EndReplenishmentFromCassetteOperationRequest(EndReplenishmentFromCassetteRequestType EndReplenishmentFromCassetteRequest)
    {
        this.EndReplenishmentFromCassetteRequest = EndReplenishmentFromCassetteRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EndReplenishmentFromCassetteOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EndReplenishmentFromCassetteResponseType EndReplenishmentFromCassetteResponse;
    
    public EndReplenishmentFromCassetteOperationResponse()
    {
    }
    
    public EndReplenishmentFromCassetteOperationResponse(EndReplenishmentFromCassetteResponseType EndReplenishmentFromCassetteResponse)
    {
        this.EndReplenishmentFromCassetteResponse = EndReplenishmentFromCassetteResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class LockUnitOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public LockUnitRequestType LockUnitRequest;
    
    public LockUnitOperationRequest()
    {
    }
    
    public LockUnitOperationRequest(LockUnitRequestType LockUnitRequest)
    {
        this.LockUnitRequest = LockUnitRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class LockUnitOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public LockUnitResponseType LockUnitResponse;
    
    public LockUnitOperationResponse()
    {
    }
    
    public LockUnitOperationResponse(LockUnitResponseType LockUnitResponse)
    {
        this.LockUnitResponse = LockUnitResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UnLockUnitOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UnLockUnitRequestType UnLockUnitRequest;
    
    public UnLockUnitOperationRequest()
    {
    }
    
    public UnLockUnitOperationRequest(UnLockUnitRequestType UnLockUnitRequest)
    {
        this.UnLockUnitRequest = UnLockUnitRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UnLockUnitOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UnLockUnitResponseType UnLockUnitResponse;
    
    public UnLockUnitOperationResponse()
    {
    }
    
    public UnLockUnitOperationResponse(UnLockUnitResponseType UnLockUnitResponse)
    {
        this.UnLockUnitResponse = UnLockUnitResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class OpenExitCoverOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public OpenExitCoverRequestType OpenExitCoverRequest;
    
    public OpenExitCoverOperationRequest()
    {
    }
    
    public OpenExitCoverOperationRequest(OpenExitCoverRequestType OpenExitCoverRequest)
    {
        this.OpenExitCoverRequest = OpenExitCoverRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class OpenExitCoverOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public OpenExitCoverResponseType OpenExitCoverResponse;
    
    public OpenExitCoverOperationResponse()
    {
    }
    
    public OpenExitCoverOperationResponse(OpenExitCoverResponseType OpenExitCoverResponse)
    {
        this.OpenExitCoverResponse = OpenExitCoverResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CloseExitCoverOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CloseExitCoverRequestType CloseExitCoverRequest;
    
    public CloseExitCoverOperationRequest()
    {
    }
    
    public CloseExitCoverOperationRequest(CloseExitCoverRequestType CloseExitCoverRequest)
    {
        this.CloseExitCoverRequest = CloseExitCoverRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class CloseExitCoverOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public CloseExitCoverResponseType CloseExitCoverResponse;
    
    public CloseExitCoverOperationResponse()
    {
    }
    
    public CloseExitCoverOperationResponse(CloseExitCoverResponseType CloseExitCoverResponse)
    {
        this.CloseExitCoverResponse = CloseExitCoverResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EventOfflineRecoveryOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EventOfflineRecoveryRequestType EventOfflineRecoveryRequest;
    
    public EventOfflineRecoveryOperationRequest()
    {
    }
    
    public EventOfflineRecoveryOperationRequest(EventOfflineRecoveryRequestType EventOfflineRecoveryRequest)
    {
        this.EventOfflineRecoveryRequest = EventOfflineRecoveryRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class EventOfflineRecoveryOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public EventOfflineRecoveryResponseType EventOfflineRecoveryResponse;
    
    public EventOfflineRecoveryOperationResponse()
    {
    }
    
    public EventOfflineRecoveryOperationResponse(EventOfflineRecoveryResponseType EventOfflineRecoveryResponse)
    {
        this.EventOfflineRecoveryResponse = EventOfflineRecoveryResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class SetExchangeRateOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public SetExchangeRateRequestType SetExchangeRateRequest;
    
    public SetExchangeRateOperationRequest()
    {
    }
    
    public SetExchangeRateOperationRequest(SetExchangeRateRequestType SetExchangeRateRequest)
    {
        this.SetExchangeRateRequest = SetExchangeRateRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class SetExchangeRateOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public SetExchangeRateResponseType SetExchangeRateResponse;
    
    public SetExchangeRateOperationResponse()
    {
    }
    
    public SetExchangeRateOperationResponse(SetExchangeRateResponseType SetExchangeRateResponse)
    {
        this.SetExchangeRateResponse = SetExchangeRateResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UpdateSettingFileOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UpdateSettingFileRequestType UpdateSettingFileRequest;
    
    public UpdateSettingFileOperationRequest()
    {
    }
    
    public UpdateSettingFileOperationRequest(UpdateSettingFileRequestType UpdateSettingFileRequest)
    {
        this.UpdateSettingFileRequest = UpdateSettingFileRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UpdateSettingFileOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UpdateSettingFileResponseType UpdateSettingFileResponse;
    
    public UpdateSettingFileOperationResponse()
    {
    }
    
    public UpdateSettingFileOperationResponse(UpdateSettingFileResponseType UpdateSettingFileResponse)
    {
        this.UpdateSettingFileResponse = UpdateSettingFileResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class SetRestrictionOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public SetRestrictionRequestType SetRestrictionRequest;
    
    public SetRestrictionOperationRequest()
    {
    }
    
    public SetRestrictionOperationRequest(SetRestrictionRequestType SetRestrictionRequest)
    {
        this.SetRestrictionRequest = SetRestrictionRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class SetRestrictionOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public SetRestrictionResponseType SetRestrictionResponse;
    
    public SetRestrictionOperationResponse()
    {
    }
    
    public SetRestrictionOperationResponse(SetRestrictionResponseType SetRestrictionResponse)
    {
        this.SetRestrictionResponse = SetRestrictionResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class GetLastResponseOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public GetLastResponseRequestType GetLastResponseRequest;
    
    public GetLastResponseOperationRequest()
    {
    }
    
    public GetLastResponseOperationRequest(GetLastResponseRequestType GetLastResponseRequest)
    {
        this.GetLastResponseRequest = GetLastResponseRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class GetLastResponseOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public GetLastResponseResponseType GetLastResponseResponse;
    
    public GetLastResponseOperationResponse()
    {
    }
    
    public GetLastResponseOperationResponse(GetLastResponseResponseType GetLastResponseResponse)
    {
        this.GetLastResponseResponse = GetLastResponseResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RASSpecialAPIOperationRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RASSpecialAPIRequestType RASSpecialAPIRequest;
    
    public RASSpecialAPIOperationRequest()
    {
    }
    
    public RASSpecialAPIOperationRequest(RASSpecialAPIRequestType RASSpecialAPIRequest)
    {
        this.RASSpecialAPIRequest = RASSpecialAPIRequest;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class RASSpecialAPIOperationResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public RASSpecialAPIResponseType RASSpecialAPIResponse;
    
    public RASSpecialAPIOperationResponse()
    {
    }
    
    public RASSpecialAPIOperationResponse(RASSpecialAPIResponseType RASSpecialAPIResponse)
    {
        this.RASSpecialAPIResponse = RASSpecialAPIResponse;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UpdateDeviceCassetteSettingRequest
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateDeviceCassetteSettingRequest", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UpdateDeviceCassetteSettingRequestType UpdateDeviceCassetteSettingRequest1;
    
    public UpdateDeviceCassetteSettingRequest()
    {
    }
    
    public UpdateDeviceCassetteSettingRequest(UpdateDeviceCassetteSettingRequestType UpdateDeviceCassetteSettingRequest1)
    {
        this.UpdateDeviceCassetteSettingRequest1 = UpdateDeviceCassetteSettingRequest1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public partial class UpdateDeviceCassetteSettingResponse
{
    
    [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateDeviceCassetteSettingResponse", Namespace="http://www.glory.co.jp/bruebox.xsd", Order=0)]
    public UpdateDeviceCassetteSettingResponseType UpdateDeviceCassetteSettingResponse1;
    
    public UpdateDeviceCassetteSettingResponse()
    {
    }
    
    public UpdateDeviceCassetteSettingResponse(UpdateDeviceCassetteSettingResponseType UpdateDeviceCassetteSettingResponse1)
    {
        this.UpdateDeviceCassetteSettingResponse1 = UpdateDeviceCassetteSettingResponse1;
    }
}
