/*
 * Smart menu settings reply for a workplace. It carries the enabled flag, workplace and company
 * data, licence details, the payment platform with its UPay and Adyen credential strings, and the
 * scan and pay, take-away, delivery and table order settings. Each settings object is paired with
 * a Has flag. The constructor builds the scan and pay, take-away and delivery objects but leaves
 * their flags false, so an object being present does not show that settings exist; the flag does.
 * Strings start empty, Environment starts as Test and PlatformType starts as UPay.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetSmartMenuPaymentSettingsResponse : AbstractMessage
{
    public GetSmartMenuPaymentSettingsResponse()
    {
        Enabled = false;
        WorkplaceId = string.Empty;
        // UPayKey and UPayMerchant start empty; the Adyen credential fields further down also
        // start empty.
        UPayKey = string.Empty;
        UPayMerchant = string.Empty;
        LocationCodes = [];
        // Environment starts as Test until the settings set another value.
        Environment = SmartMenuPaymentEnvironment.Test;
        AgoraVersion = "";
        IsLite = false;
        IsDemo = false;
        MachineId = "";
        // Licenses starts as an empty array and HasValidLicense starts false; nothing in this
        // class ties the two together.
        Licenses = [];
        CompanyAddressCity = "";
        CompanyAddressRegion = "";
        CompanyAddressStreet = "";
        CompanyAddressZipCode = "";
        CompanyBusinessName = "";
        CompanyCif = "";
        CompanyEmail = "";
        CompanyFiscalName = "";
        CompanyPhone = "";
        CompanyWeb = "";
        HasValidLicense = false;
        ScanAndPaySettings = new SmartMenuScanAndPaySettingsDTO();
        DeliverySettings = new SmartMenuDeliverySettingsDTO();
        TakeAwaySettings = new SmartMenuTakeAwaySettingsDTO();
        // These three flags start false even though their settings objects were already built
        // above, so check the flag rather than testing the object for null.
        HasDeliverySettings = false;
        HasTakeAwaySettings = false;
        HasScanAndPaySettings = false;
        // PlatformType starts as UPay.
        PlatformType = PaymentPlatformType.UPay;
        AdyenApiKey = string.Empty;
        AdyenMerchantAccount = string.Empty;
        AdyenClientKey = string.Empty;
        AdyenGoogleMerchantId = string.Empty;
        AdyenStore = string.Empty;
        AdyenApiBaseUrl = string.Empty;
        AdyenWebhookHmac = string.Empty;
        // HasTableOrderSettings starts false. TableOrderSettings gets no constructor assignment,
        // so unlike the other three settings objects it stays null until set.
        HasTableOrderSettings = false;
        WorkplaceName = string.Empty;
        WorkplaceAddress = new AddressDTO();
        // WorkplaceAddress starts as an empty AddressDTO and WorkplaceGroups as an empty array.
        WorkplaceGroups = [];
    }

    public bool Enabled { get; set; }
    public string WorkplaceId { get; set; }
    public string UPayKey { get; set; }
    public string UPayMerchant { get; set; }
    public string[] LocationCodes { get; set; }
    public SmartMenuPaymentEnvironment Environment { get; set; }
    public string MachineId { get; set; }
    public string AgoraVersion { get; set; }
    public bool IsDemo { get; set; }
    public bool IsLite { get; set; }
    public string[] Licenses { get; set; }
    public string CompanyFiscalName { get; set; }
    public string CompanyBusinessName { get; set; }
    public string CompanyCif { get; set; }
    public string CompanyPhone { get; set; }
    public string CompanyEmail { get; set; }
    public string CompanyWeb { get; set; }
    public string CompanyAddressStreet { get; set; }
    public string CompanyAddressCity { get; set; }
    public string CompanyAddressRegion { get; set; }
    public string CompanyAddressZipCode { get; set; }
    public bool HasValidLicense { get; set; }
    public SmartMenuScanAndPaySettingsDTO ScanAndPaySettings { get; set; }
    public SmartMenuTakeAwaySettingsDTO TakeAwaySettings { get; set; }
    public SmartMenuDeliverySettingsDTO DeliverySettings { get; set; }
    public bool HasScanAndPaySettings { get; set; }
    public bool HasTakeAwaySettings { get; set; }
    public bool HasDeliverySettings { get; set; }
    public PaymentPlatformType PlatformType { get; set; }
    public string AdyenMerchantAccount { get; set; }
    public string AdyenApiKey { get; set; }
    public string AdyenClientKey { get; set; }
    public string AdyenGoogleMerchantId { get; set; }
    public string AdyenStore { get; set; }
    public string AdyenApiBaseUrl { get; set; }
    public string AdyenWebhookHmac { get; set; }
    /// <summary>
    /// This property is the one settings object not built in the constructor.
    /// </summary>
    public SmartMenuTableOrderSettingsDTO TableOrderSettings { get; set; }
    public bool HasTableOrderSettings { get; set; }
    public string WorkplaceName { get; set; }
    public AddressDTO WorkplaceAddress { get; set; }
    public SmartMenuWorkplaceGroupSettingsDTO[] WorkplaceGroups { get; set; }
}
