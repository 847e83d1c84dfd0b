// The form of the control service that ControlWebServiceProxy calls: the same actions as
// ControlWebService.cs, whose generated client returns the answers as plain strings, here
// answered with the licence state and upgrade data contracts of www.calvilio.es.

[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.pos-services.example/", ConfigurationName="ControlWebServiceResultSoap")]
public interface ControlWebServiceResultSoap {

    [System.ServiceModel.OperationContractAttribute(Action="http://www.pos-services.example/GetState", ReplyAction="*")]
    www.calvilio.es.GetStateResult GetState(string encryptedXml);

    [System.ServiceModel.OperationContractAttribute(Action="http://www.pos-services.example/GetUpgrade", ReplyAction="*")]
    www.calvilio.es.GetUpgradeResult GetUpgrade(string encryptedXml);
}

public partial class ControlWebServiceSoapClient {

    private ControlWebServiceResultSoap resultChannel;

    /// <summary>
    /// A channel of the result contract over this client's binding and address, made on first
    /// use.
    /// </summary>
    private ControlWebServiceResultSoap ResultChannel {
        get {
            return resultChannel ?? (resultChannel = new System.ServiceModel.ChannelFactory<ControlWebServiceResultSoap>(Endpoint.Binding, Endpoint.Address).CreateChannel());
        }
    }

    public www.calvilio.es.GetStateResult GetState(string encryptedXml) {
        return ResultChannel.GetState(encryptedXml);
    }

    public www.calvilio.es.GetUpgradeResult GetUpgrade(string encryptedXml) {
        return ResultChannel.GetUpgrade(encryptedXml);
    }
}
