/*
 * Holds the sale-side data of requests and replies, plus the object tree that GeAcquirerData
 * serializes to JSON and Base64-encodes into SaleToAcquirerData. That tree names the external
 * platform and the merchant application with its version. It also holds the merchant device's OS
 * and POS reference, and a metadata action string. Lower-case member names become the JSON keys as
 * written. Each constructor creates the nested objects and sets strings to empty.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class SaleData
{
    public TransactionId SaleTransactionID;
    /// <summary>
    /// Holds the Base64 text produced by GeAcquirerData, not a SaleToAcquirerData object.
    /// </summary>
    public string SaleToAcquirerData;

    public SaleData()
    {
        SaleToAcquirerData = "";
        SaleTransactionID = new TransactionId();
    }
}

public class SaleToAcquirerData
{
    public ApplicationInfo applicationInfo;
    public MetadataInfo metadata;

    public SaleToAcquirerData()
    {
        applicationInfo = new ApplicationInfo();
        metadata = new MetadataInfo();
    }
}

public class MetadataInfo
{
    public string action;

    public MetadataInfo()
    {
        action = "";
    }
}

public class ApplicationInfo
{
    public MerchantApplication merchantApplication;
    public ExternalPlatform externalPlatform;
    public MerchantDevice merchantDevice;

    public ApplicationInfo()
    {
        merchantApplication = new MerchantApplication();
        externalPlatform = new ExternalPlatform();
        merchantDevice = new MerchantDevice();
    }
}

public class MerchantApplication
{
    public string name;
    public string version;

    public MerchantApplication()
    {
        name = "";
        version = "";
    }
}

public class ExternalPlatform
{
    public string integrator;
    public string name;
    /// <summary>
    /// GeAcquirerData sets only name and integrator, so version keeps its empty default.
    /// </summary>
    public string version;

    public ExternalPlatform()
    {
        integrator = "";
        name = "";
        version = "";
    }
}

public class MerchantDevice
{
    public string os;
    public string osVersion;
    public string reference;

    public MerchantDevice()
    {
        os = "";
        osVersion = "";
        reference = "";
    }
}
