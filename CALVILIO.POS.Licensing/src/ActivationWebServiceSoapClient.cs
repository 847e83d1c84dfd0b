using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using www.calvilio.es;

[GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThroughAttribute()]
public class ActivationWebServiceSoapClient : System.ServiceModel.ClientBase<ActivationWebServiceSoap>, ActivationWebServiceSoap
{
    public enum EndpointConfiguration
    {        
        ActivationWebServiceSoap,        
        ActivationWebServiceSoap12,
    }

    public ActivationWebServiceSoapClient(EndpointConfiguration endpointConfiguration) : 
            base(ActivationWebServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), ActivationWebServiceSoapClient.GetEndpointAddress(endpointConfiguration))
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    public ActivationWebServiceSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
            base(ActivationWebServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), new EndpointAddress(remoteAddress))
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    public ActivationWebServiceSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(ActivationWebServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    public ActivationWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
    {
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    ActivateResponse ActivationWebServiceSoap.Activate(ActivateRequest request)
    {
        return base.Channel.Activate(request);
    }

    public www.calvilio.es.ActivationResult Activate(string serial, string machineId, string customerName, string version)
    {
        ActivateRequest inValue = new ActivateRequest();
        inValue.Body = new ActivateRequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.version = version;
        ActivateResponse retVal = ((ActivationWebServiceSoap)(this)).Activate(inValue);
        return retVal.Body.ActivateResult;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<ActivateResponse> ActivationWebServiceSoap.ActivateAsync(ActivateRequest request)
    {
        return base.Channel.ActivateAsync(request);
    }

    public Task<ActivateResponse> ActivateAsync(string serial, string machineId, string customerName, string version)
    {
        ActivateRequest inValue = new ActivateRequest();
        inValue.Body = new ActivateRequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.version = version;
        return ((ActivationWebServiceSoap)(this)).ActivateAsync(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Activate_v2Response ActivationWebServiceSoap.Activate_v2(Activate_v2Request request)
    {
        return base.Channel.Activate_v2(request);
    }

    public www.calvilio.es.ActivationResult Activate_v2(string serial, string machineId, string customerName, string application, string version)
    {
        Activate_v2Request inValue = new Activate_v2Request();
        inValue.Body = new Activate_v2RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.application = application;
        inValue.Body.version = version;
        Activate_v2Response retVal = ((ActivationWebServiceSoap)(this)).Activate_v2(inValue);
        return retVal.Body.Activate_v2Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Activate_v2Response> ActivationWebServiceSoap.Activate_v2Async(Activate_v2Request request)
    {
        return base.Channel.Activate_v2Async(request);
    }

    public Task<Activate_v2Response> Activate_v2Async(string serial, string machineId, string customerName, string application, string version)
    {
        Activate_v2Request inValue = new Activate_v2Request();
        inValue.Body = new Activate_v2RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.application = application;
        inValue.Body.version = version;
        return ((ActivationWebServiceSoap)(this)).Activate_v2Async(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    ActivateModuleResponse ActivationWebServiceSoap.ActivateModule(ActivateModuleRequest request)
    {
        return base.Channel.ActivateModule(request);
    }

    public www.calvilio.es.ActivationResult ActivateModule(string serial, string machineId, string customerName, string application, string version)
    {
        ActivateModuleRequest inValue = new ActivateModuleRequest();
        inValue.Body = new ActivateModuleRequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.application = application;
        inValue.Body.version = version;
        ActivateModuleResponse retVal = ((ActivationWebServiceSoap)(this)).ActivateModule(inValue);
        return retVal.Body.ActivateModuleResult;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<ActivateModuleResponse> ActivationWebServiceSoap.ActivateModuleAsync(ActivateModuleRequest request)
    {
        return base.Channel.ActivateModuleAsync(request);
    }

    public Task<ActivateModuleResponse> ActivateModuleAsync(string serial, string machineId, string customerName, string application, string version)
    {
        ActivateModuleRequest inValue = new ActivateModuleRequest();
        inValue.Body = new ActivateModuleRequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.application = application;
        inValue.Body.version = version;
        return ((ActivationWebServiceSoap)(this)).ActivateModuleAsync(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Activate_v3Response ActivationWebServiceSoap.Activate_v3(Activate_v3Request request)
    {
        return base.Channel.Activate_v3(request);
    }

    public www.calvilio.es.ActivationResult Activate_v3(string serial, string machineId, string customerName, string application, string version)
    {
        Activate_v3Request inValue = new Activate_v3Request();
        inValue.Body = new Activate_v3RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.application = application;
        inValue.Body.version = version;
        Activate_v3Response retVal = ((ActivationWebServiceSoap)(this)).Activate_v3(inValue);
        return retVal.Body.Activate_v3Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Activate_v3Response> ActivationWebServiceSoap.Activate_v3Async(Activate_v3Request request)
    {
        return base.Channel.Activate_v3Async(request);
    }

    public Task<Activate_v3Response> Activate_v3Async(string serial, string machineId, string customerName, string application, string version)
    {
        Activate_v3Request inValue = new Activate_v3Request();
        inValue.Body = new Activate_v3RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.customerName = customerName;
        inValue.Body.application = application;
        inValue.Body.version = version;
        return ((ActivationWebServiceSoap)(this)).Activate_v3Async(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Activate_v4Response ActivationWebServiceSoap.Activate_v4(Activate_v4Request request)
    {
        return base.Channel.Activate_v4(request);
    }

    public www.calvilio.es.ActivationResult Activate_v4(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb)
    {
        Activate_v4Request inValue = new Activate_v4Request();
        inValue.Body = new Activate_v4RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        Activate_v4Response retVal = ((ActivationWebServiceSoap)(this)).Activate_v4(inValue);
        return retVal.Body.Activate_v4Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Activate_v4Response> ActivationWebServiceSoap.Activate_v4Async(Activate_v4Request request)
    {
        return base.Channel.Activate_v4Async(request);
    }

    public Task<Activate_v4Response> Activate_v4Async(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb)
    {
        Activate_v4Request inValue = new Activate_v4Request();
        inValue.Body = new Activate_v4RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        return ((ActivationWebServiceSoap)(this)).Activate_v4Async(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Activate_v5Response ActivationWebServiceSoap.Activate_v5(Activate_v5Request request)
    {
        return base.Channel.Activate_v5(request);
    }

    public www.calvilio.es.ActivationResult Activate_v5(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, www.calvilio.es.ArrayOfString currentSerials)
    {
        Activate_v5Request inValue = new Activate_v5Request();
        inValue.Body = new Activate_v5RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.currentSerials = currentSerials;
        Activate_v5Response retVal = ((ActivationWebServiceSoap)(this)).Activate_v5(inValue);
        return retVal.Body.Activate_v5Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Activate_v5Response> ActivationWebServiceSoap.Activate_v5Async(Activate_v5Request request)
    {
        return base.Channel.Activate_v5Async(request);
    }

    public Task<Activate_v5Response> Activate_v5Async(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, www.calvilio.es.ArrayOfString currentSerials)
    {
        Activate_v5Request inValue = new Activate_v5Request();
        inValue.Body = new Activate_v5RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.currentSerials = currentSerials;
        return ((ActivationWebServiceSoap)(this)).Activate_v5Async(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Activate_v6Response ActivationWebServiceSoap.Activate_v6(Activate_v6Request request)
    {
        return base.Channel.Activate_v6(request);
    }

    public www.calvilio.es.ActivationResult Activate_v6(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType, www.calvilio.es.ArrayOfString currentSerials)
    {
        Activate_v6Request inValue = new Activate_v6Request();
        inValue.Body = new Activate_v6RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.customerBusinessType = customerBusinessType;
        inValue.Body.currentSerials = currentSerials;
        Activate_v6Response retVal = ((ActivationWebServiceSoap)(this)).Activate_v6(inValue);
        return retVal.Body.Activate_v6Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Activate_v6Response> ActivationWebServiceSoap.Activate_v6Async(Activate_v6Request request)
    {
        return base.Channel.Activate_v6Async(request);
    }

    public Task<Activate_v6Response> Activate_v6Async(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType, www.calvilio.es.ArrayOfString currentSerials)
    {
        Activate_v6Request inValue = new Activate_v6Request();
        inValue.Body = new Activate_v6RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.customerBusinessType = customerBusinessType;
        inValue.Body.currentSerials = currentSerials;
        return ((ActivationWebServiceSoap)(this)).Activate_v6Async(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    RevalidateResponse ActivationWebServiceSoap.Revalidate(RevalidateRequest request)
    {
        return base.Channel.Revalidate(request);
    }

    public www.calvilio.es.RevalidationResult Revalidate(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb)
    {
        RevalidateRequest inValue = new RevalidateRequest();
        inValue.Body = new RevalidateRequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        RevalidateResponse retVal = ((ActivationWebServiceSoap)(this)).Revalidate(inValue);
        return retVal.Body.RevalidateResult;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<RevalidateResponse> ActivationWebServiceSoap.RevalidateAsync(RevalidateRequest request)
    {
        return base.Channel.RevalidateAsync(request);
    }

    public Task<RevalidateResponse> RevalidateAsync(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb)
    {
        RevalidateRequest inValue = new RevalidateRequest();
        inValue.Body = new RevalidateRequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        return ((ActivationWebServiceSoap)(this)).RevalidateAsync(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Revalidate_v2Response ActivationWebServiceSoap.Revalidate_v2(Revalidate_v2Request request)
    {
        return base.Channel.Revalidate_v2(request);
    }

    public www.calvilio.es.RevalidationResult Revalidate_v2(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType)
    {
        Revalidate_v2Request inValue = new Revalidate_v2Request();
        inValue.Body = new Revalidate_v2RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.customerBusinessType = customerBusinessType;
        Revalidate_v2Response retVal = ((ActivationWebServiceSoap)(this)).Revalidate_v2(inValue);
        return retVal.Body.Revalidate_v2Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Revalidate_v2Response> ActivationWebServiceSoap.Revalidate_v2Async(Revalidate_v2Request request)
    {
        return base.Channel.Revalidate_v2Async(request);
    }

    public Task<Revalidate_v2Response> Revalidate_v2Async(string serial, string machineId, string application, string version, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType)
    {
        Revalidate_v2Request inValue = new Revalidate_v2Request();
        inValue.Body = new Revalidate_v2RequestBody();
        inValue.Body.serial = serial;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.version = version;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.customerBusinessType = customerBusinessType;
        return ((ActivationWebServiceSoap)(this)).Revalidate_v2Async(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    UpgradeResponse ActivationWebServiceSoap.Upgrade(UpgradeRequest request)
    {
        return base.Channel.Upgrade(request);
    }

    public www.calvilio.es.UpgradeResult Upgrade(www.calvilio.es.ArrayOfString serials, string machineId, string application, string fromVersion, string toVersion, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb)
    {
        UpgradeRequest inValue = new UpgradeRequest();
        inValue.Body = new UpgradeRequestBody();
        inValue.Body.serials = serials;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.fromVersion = fromVersion;
        inValue.Body.toVersion = toVersion;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        UpgradeResponse retVal = ((ActivationWebServiceSoap)(this)).Upgrade(inValue);
        return retVal.Body.UpgradeResult;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<UpgradeResponse> ActivationWebServiceSoap.UpgradeAsync(UpgradeRequest request)
    {
        return base.Channel.UpgradeAsync(request);
    }

    public Task<UpgradeResponse> UpgradeAsync(www.calvilio.es.ArrayOfString serials, string machineId, string application, string fromVersion, string toVersion, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb)
    {
        UpgradeRequest inValue = new UpgradeRequest();
        inValue.Body = new UpgradeRequestBody();
        inValue.Body.serials = serials;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.fromVersion = fromVersion;
        inValue.Body.toVersion = toVersion;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        return ((ActivationWebServiceSoap)(this)).UpgradeAsync(inValue);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Upgrade_v2Response ActivationWebServiceSoap.Upgrade_v2(Upgrade_v2Request request)
    {
        return base.Channel.Upgrade_v2(request);
    }

    public www.calvilio.es.UpgradeResult Upgrade_v2(www.calvilio.es.ArrayOfString serials, string machineId, string application, string fromVersion, string toVersion, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType)
    {
        Upgrade_v2Request inValue = new Upgrade_v2Request();
        inValue.Body = new Upgrade_v2RequestBody();
        inValue.Body.serials = serials;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.fromVersion = fromVersion;
        inValue.Body.toVersion = toVersion;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.customerBusinessType = customerBusinessType;
        Upgrade_v2Response retVal = ((ActivationWebServiceSoap)(this)).Upgrade_v2(inValue);
        return retVal.Body.Upgrade_v2Result;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<Upgrade_v2Response> ActivationWebServiceSoap.Upgrade_v2Async(Upgrade_v2Request request)
    {
        return base.Channel.Upgrade_v2Async(request);
    }

    public Task<Upgrade_v2Response> Upgrade_v2Async(www.calvilio.es.ArrayOfString serials, string machineId, string application, string fromVersion, string toVersion, string customerFiscalName, string customerBusinessName, string customerCIF, string customerStreet, string customerCity, string customerRegion, string customerZipCode, string customerEmail, string customerPhone, string customerContact, string customerWeb, string customerBusinessType)
    {
        Upgrade_v2Request inValue = new Upgrade_v2Request();
        inValue.Body = new Upgrade_v2RequestBody();
        inValue.Body.serials = serials;
        inValue.Body.machineId = machineId;
        inValue.Body.application = application;
        inValue.Body.fromVersion = fromVersion;
        inValue.Body.toVersion = toVersion;
        inValue.Body.customerFiscalName = customerFiscalName;
        inValue.Body.customerBusinessName = customerBusinessName;
        inValue.Body.customerCIF = customerCIF;
        inValue.Body.customerStreet = customerStreet;
        inValue.Body.customerCity = customerCity;
        inValue.Body.customerRegion = customerRegion;
        inValue.Body.customerZipCode = customerZipCode;
        inValue.Body.customerEmail = customerEmail;
        inValue.Body.customerPhone = customerPhone;
        inValue.Body.customerContact = customerContact;
        inValue.Body.customerWeb = customerWeb;
        inValue.Body.customerBusinessType = customerBusinessType;
        return ((ActivationWebServiceSoap)(this)).Upgrade_v2Async(inValue);
    }

    public virtual Task OpenAsync()
    {
        return Task.Factory.FromAsync(((ICommunicationObject)(this)).BeginOpen(null, null), new Action<IAsyncResult>(((ICommunicationObject)(this)).EndOpen));
    }

    private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
    {
        if ((endpointConfiguration == EndpointConfiguration.ActivationWebServiceSoap))
        {
            BasicHttpBinding result = new BasicHttpBinding();
            result.MaxBufferSize = int.MaxValue;
            result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            result.MaxReceivedMessageSize = ((long)(2147483647));
            result.AllowCookies = true;
            return result;
        }
        if ((endpointConfiguration == EndpointConfiguration.ActivationWebServiceSoap12))
        {
            CustomBinding result = new CustomBinding();
            TextMessageEncodingBindingElement textBindingElement = new TextMessageEncodingBindingElement();
            textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
            result.Elements.Add(textBindingElement);
            HttpTransportBindingElement httpBindingElement = new HttpTransportBindingElement();
            httpBindingElement.AllowCookies = true;
            httpBindingElement.MaxBufferSize = int.MaxValue;
            httpBindingElement.MaxReceivedMessageSize = ((long)(2147483647));
            result.Elements.Add(httpBindingElement);
            return result;
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }

    private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
    {
        if ((endpointConfiguration == EndpointConfiguration.ActivationWebServiceSoap))
        {
            return new EndpointAddress("http://activation.example:88/service/Activate.asmx");
        }
        if ((endpointConfiguration == EndpointConfiguration.ActivationWebServiceSoap12))
        {
            return new EndpointAddress("http://activation.example:88/service/Activate.asmx");
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }
}
