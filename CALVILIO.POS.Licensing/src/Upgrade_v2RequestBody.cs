[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0"), System.Diagnostics.DebuggerStepThroughAttribute(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced), System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.calvilio.es/")]
public class Upgrade_v2RequestBody
{

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public www.calvilio.es.ArrayOfString serials;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public string machineId;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public string application;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
    public string fromVersion;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
    public string toVersion;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
    public string customerFiscalName;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
    public string customerBusinessName;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
    public string customerCIF;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
    public string customerStreet;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
    public string customerCity;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
    public string customerRegion;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
    public string customerZipCode;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
    public string customerEmail;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
    public string customerPhone;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
    public string customerContact;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
    public string customerWeb;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
    public string customerBusinessType;

    public Upgrade_v2RequestBody()
    {
    }

    public Upgrade_v2RequestBody(www.calvilio.es.ArrayOfString serials, string machineId, string application, string fromVersion, string toVersion, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType)
    {
        this.serials = serials;
        this.machineId = machineId;
        this.application = application;
        this.fromVersion = fromVersion;
        this.toVersion = toVersion;
        this.customerFiscalName = customerFiscalName;
        this.customerBusinessName = customerBusinessName;
        this.customerCIF = customerCIF;
        this.customerStreet = customerStreet;
        this.customerCity = customerCity;
        this.customerRegion = customerRegion;
        this.customerZipCode = customerZipCode;
        this.customerEmail = customerEmail;
        this.customerPhone = customerPhone;
        this.customerContact = customerContact;
        this.customerWeb = customerWeb;
        this.customerBusinessType = customerBusinessType;
    }
}
