// The service contract and wrapped messages that StatusServiceClient.cs calls: the request body
// carries the analytics text and the response body the SyncStatusResult.
using System.ServiceModel;
using System.Runtime.Serialization;
using www.calvilio.es;

/// <summary>
/// A client's configuration endpoint refers to the contract by this ConfigurationName.
/// </summary>
[ServiceContract(Namespace = "http://www.calvilio.es/", ConfigurationName = "StatusServiceSoap")]
public interface StatusServiceSoap {

    [OperationContract(Action = "http://www.calvilio.es/SyncStatus", ReplyAction = "*")]
    SyncStatusResponse SyncStatus(SyncStatusRequest request);

    /// <summary>
    /// Shares the synchronous form's Action, so WCF treats the two as one operation, and both must
    /// keep the same Action.
    /// </summary>
    [OperationContract(Action = "http://www.calvilio.es/SyncStatus", ReplyAction = "*")]
    System.Threading.Tasks.Task<SyncStatusResponse> SyncStatusAsync(SyncStatusRequest request);
}

/// <summary>
/// Unwrapped, so the body is the SyncStatus element itself, read by the data contract serializer.
/// </summary>
[MessageContract(IsWrapped = false)]
public class SyncStatusRequest {

    [MessageBodyMember(Name = "SyncStatus", Namespace = "http://www.calvilio.es/", Order = 0)]
    public SyncStatusRequestBody Body;
}

[DataContract(Namespace = "http://www.calvilio.es/")]
public class SyncStatusRequestBody {

    /// <summary>
    /// A null analytics value is left out of the message instead of being sent as nil.
    /// </summary>
    [DataMember(EmitDefaultValue = false, Order = 0)]
    public string analytics;
}

[MessageContract(IsWrapped = false)]
public class SyncStatusResponse {

    [MessageBodyMember(Name = "SyncStatusResponse", Namespace = "http://www.calvilio.es/", Order = 0)]
    public SyncStatusResponseBody Body;
}

[DataContract(Namespace = "http://www.calvilio.es/")]
public class SyncStatusResponseBody {

    /// <summary>
    /// A missing SyncStatusResult element leaves this field null on the client.
    /// </summary>
    [DataMember(EmitDefaultValue = false, Order = 0)]
    public SyncStatusResult SyncStatusResult;
}
