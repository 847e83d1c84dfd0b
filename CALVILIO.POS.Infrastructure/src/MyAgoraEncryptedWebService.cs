// The encrypted form of the portal service that MyAgoraWebServiceProxy calls: each operation
// takes one Base64 string that the server encrypted (CryptoServiceProvider.EncryptXmlToBase64).
// The same actions as MyAgoraWebService.cs, whose generated client holds the plain form.

[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.pos-services.example/", ConfigurationName="MyAgoraEncryptedWebServiceSoap")]
public interface MyAgoraEncryptedWebServiceSoap {

    /// <summary>
    /// Without a message contract the plain string is sent inside a RegisterUser wrapper element.
    /// The reply is read into RegistrationResult by the XmlSerializer.
    /// </summary>
    [System.ServiceModel.OperationContractAttribute(Action="http://www.pos-services.example/RegisterUser", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CALVILIO.POS.Infrastructure.Proxies.RegistrationResult RegisterUser(string encryptedInfo);

    /// <summary>
    /// The message contract supplies the wrapper, so only encryptedBatch goes in the body. The
    /// operation is not one-way, so the call waits for the reply even though it returns nothing.
    /// </summary>
    [System.ServiceModel.OperationContractAttribute(Action="http://www.pos-services.example/PublishMessageBatch", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    void PublishMessageBatch(PublishMessageBatch request);

    /// <summary>
    /// Built the same way as PublishMessageBatch, with encryptedStatus as the one body element.
    /// </summary>
    [System.ServiceModel.OperationContractAttribute(Action="http://www.pos-services.example/PublishStatus", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    void PublishStatus(PublishStatus request);
}

[System.ServiceModel.MessageContractAttribute(WrapperName="PublishMessageBatch", WrapperNamespace="http://www.pos-services.example/", IsWrapped=true)]
public partial class PublishMessageBatch {

    /// <summary>
    /// The unqualified form writes this element without a namespace inside the qualified wrapper.
    /// </summary>
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.pos-services.example/", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string encryptedBatch;
}

[System.ServiceModel.MessageContractAttribute(WrapperName="PublishStatus", WrapperNamespace="http://www.pos-services.example/", IsWrapped=true)]
public partial class PublishStatus {

    /// <summary>
    /// Unqualified in the same way as encryptedBatch.
    /// </summary>
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.pos-services.example/", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string encryptedStatus;
}

public partial class MyAgoraWebServiceSoapClient {

    /// <summary>
    /// Null until EncryptedChannel is first read; after that the one channel is reused.
    /// </summary>
    private MyAgoraEncryptedWebServiceSoap encryptedChannel;

    /// <summary>
    /// A channel of the encrypted contract over this client's binding and address, made on first
    /// use.
    /// </summary>
    private MyAgoraEncryptedWebServiceSoap EncryptedChannel {
        get {
            // The factory takes this client's own binding and address, so the encrypted contract
            // reaches the same server with the same transport settings. The ?? assignment creates
            // the channel only on first use.
            return encryptedChannel ?? (encryptedChannel = new System.ServiceModel.ChannelFactory<MyAgoraEncryptedWebServiceSoap>(Endpoint.Binding, Endpoint.Address).CreateChannel());
        }
    }

    public CALVILIO.POS.Infrastructure.Proxies.RegistrationResult RegisterUser(string encryptedInfo) {
        // A fault or transport error from the channel reaches the caller unchanged.
        return EncryptedChannel.RegisterUser(encryptedInfo);
    }

    public void PublishMessageBatch(PublishMessageBatch request) {
        // The request must already carry its encrypted text; nothing here encrypts it.
        EncryptedChannel.PublishMessageBatch(request);
    }

    public void PublishStatus(PublishStatus request) {
        EncryptedChannel.PublishStatus(request);
    }
}
