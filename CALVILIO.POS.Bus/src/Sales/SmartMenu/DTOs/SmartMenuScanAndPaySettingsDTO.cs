/*
 * Holds the scan-and-pay settings that GetSmartMenuPaymentSettingsResponse carries: a flag for
 * showing offers info and a settings type, which the constructor sets to ScanAndPay.
 */
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuScanAndPaySettingsDTO
{
    /// <summary>
    /// Starts Disabled, with offers info hidden.
    /// </summary>
    public SmartMenuScanAndPaySettingsDTO()
    {
        ShowOffersInfo = false;
        Type = SmartMenuOrderSettingsType.ScanAndPay;
    }

    public bool ShowOffersInfo { get; set; }
    public SmartMenuOrderSettingsType Type { get; set; }
}
