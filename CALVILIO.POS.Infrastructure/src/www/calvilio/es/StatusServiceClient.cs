using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using www.calvilio.es;


[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
public class StatusServiceSoapClient : ClientBase<StatusServiceSoap>, StatusServiceSoap {

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusServiceSoapClient"/> class.
    /// </summary>
    public StatusServiceSoapClient(EndpointConfiguration endpointConfiguration) :
        base(StatusServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), StatusServiceSoapClient.GetEndpointAddress(endpointConfiguration)) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusServiceSoapClient"/> class.
    /// </summary>
    public StatusServiceSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) :
        base(StatusServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), new EndpointAddress(remoteAddress)) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusServiceSoapClient"/> class.
    /// </summary>
    public StatusServiceSoapClient(EndpointConfiguration endpointConfiguration, EndpointAddress remoteAddress) :
        base(StatusServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusServiceSoapClient"/> class.
    /// </summary>
    public StatusServiceSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
        base(binding, remoteAddress) {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    SyncStatusResponse StatusServiceSoap.SyncStatus(SyncStatusRequest request) {
        return base.Channel.SyncStatus(request);
    }

    public www.calvilio.es.SyncStatusResult SyncStatus(string analytics) {
        SyncStatusRequest inValue = new SyncStatusRequest();
        inValue.Body = new SyncStatusRequestBody();
        inValue.Body.analytics = analytics;
        SyncStatusResponse retVal = ((StatusServiceSoap)(this)).SyncStatus(inValue);
        return retVal.Body.SyncStatusResult;
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    global::System.Threading.Tasks.Task<SyncStatusResponse> StatusServiceSoap.SyncStatusAsync(SyncStatusRequest request) {
        return base.Channel.SyncStatusAsync(request);
    }

    public global::System.Threading.Tasks.Task<SyncStatusResponse> SyncStatusAsync(string analytics) {
        SyncStatusRequest inValue = new SyncStatusRequest();
        inValue.Body = new SyncStatusRequestBody();
        inValue.Body.analytics = analytics;
        return ((StatusServiceSoap)(this)).SyncStatusAsync(inValue);
    }

    public virtual global::System.Threading.Tasks.Task OpenAsync() {
        return global::System.Threading.Tasks.Task.Factory.FromAsync(((ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((ICommunicationObject)(this)).EndOpen));
    }

    private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
        if ((endpointConfiguration == EndpointConfiguration.StatusServiceSoap)) {
            BasicHttpBinding result = new BasicHttpBinding();
            result.MaxBufferSize = int.MaxValue;
            result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            result.MaxReceivedMessageSize = 2147483647;
            result.AllowCookies = true;
            return result;
        }
        if ((endpointConfiguration == EndpointConfiguration.StatusServiceSoap12)) {
            System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
            System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
            textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
            result.Elements.Add(textBindingElement);
            System.ServiceModel.Channels.HttpTransportBindingElement httpBindingElement = new System.ServiceModel.Channels.HttpTransportBindingElement();
            httpBindingElement.AllowCookies = true;
            httpBindingElement.MaxBufferSize = int.MaxValue;
            httpBindingElement.MaxReceivedMessageSize = 2147483647;
            result.Elements.Add(httpBindingElement);
            return result;
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }

    private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
        if ((endpointConfiguration == EndpointConfiguration.StatusServiceSoap)) {
            return new EndpointAddress("http://status.example:88/agora/analytics.asmx");
        }
        if ((endpointConfiguration == EndpointConfiguration.StatusServiceSoap12)) {
            return new EndpointAddress("http://status.example:88/agora/analytics.asmx");
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }

    public enum EndpointConfiguration {

        StatusServiceSoap,

        StatusServiceSoap12,
    }
}


namespace www.calvilio.es {

    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [DataContract(Name = "GetStateResult", Namespace = "http://www.calvilio.es/")]
    public class GetStateResult {

        private bool IsSupportContractActiveField;

        private string SupportContractExpirationReasonField;

        private string UpgradeChangeLogContentField;

        private string UpgradeVersionField;

        private bool IsUpgradeAvailableField;

        [DataMember(IsRequired = true)]
        public bool IsSupportContractActive {
            get {
                return this.IsSupportContractActiveField;
            }
            set {
                this.IsSupportContractActiveField = value;
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public string SupportContractExpirationReason {
            get {
                return this.SupportContractExpirationReasonField;
            }
            set {
                this.SupportContractExpirationReasonField = value;
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public string UpgradeChangeLogContent {
            get {
                return this.UpgradeChangeLogContentField;
            }
            set {
                this.UpgradeChangeLogContentField = value;
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public string UpgradeVersion {
            get {
                return this.UpgradeVersionField;
            }
            set {
                this.UpgradeVersionField = value;
            }
        }

        [DataMember(IsRequired = true, Order = 4)]
        public bool IsUpgradeAvailable {
            get {
                return this.IsUpgradeAvailableField;
            }
            set {
                this.IsUpgradeAvailableField = value;
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [DataContract(Name = "GetUpgradeResult", Namespace = "http://www.calvilio.es/")]
    public class GetUpgradeResult {

        private bool IsSuccessField;

        private byte[] UpgradeField;

        private string ErrorMessageField;

        [DataMember(IsRequired = true)]
        public bool IsSuccess {
            get {
                return this.IsSuccessField;
            }
            set {
                this.IsSuccessField = value;
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public byte[] Upgrade {
            get {
                return this.UpgradeField;
            }
            set {
                this.UpgradeField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [DataContract(Name = "SyncStatusResult", Namespace = "http://www.calvilio.es/")]
    public class SyncStatusResult {

        private string NewVersionField;

        [DataMember(EmitDefaultValue = false)]
        public string NewVersion {
            get {
                return this.NewVersionField;
            }
            set {
                this.NewVersionField = value;
            }
        }
    }
}
