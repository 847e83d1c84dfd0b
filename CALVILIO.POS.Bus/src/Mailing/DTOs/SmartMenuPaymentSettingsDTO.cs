using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Mailing.DTOs;

/// <summary>
/// Each order-type setting starts with its own instance, so changing one does not alter another.
/// </summary>
public class SmartMenuPaymentSettingsDTO
{
	public SmartMenuPaymentSettingsDTO()
	{
		ScanAndPaySettings = new SmartMenuOrderSettingsInListDTO();
		TakeAwaySettings = new SmartMenuOrderSettingsInListDTO();
        DeliverySettings = new SmartMenuOrderSettingsInListDTO();
        TableOrderSettings = new SmartMenuOrderSettingsInListDTO();

        // Both provider settings are created even though PlatformType starts null.
        AdyenSettings = new AdyenSettingsDTO();
		UPaySettings = new UPaySettingsDTO();

		// Set explicitly to null; unlike the other members, it has no default object.
		PlatformType = null;
		// Starts as an empty template entry rather than null.
		DownloadTemplate = new PrintTemplateInListDTO();
	}

	/// <summary>
	/// Gets or sets the value of ScanAndPaySettings.
	/// </summary>
	public SmartMenuOrderSettingsInListDTO ScanAndPaySettings { get; set; }

    /// <summary>
    /// Gets or sets the value of TakeAwaySettings.
    /// </summary>
    public SmartMenuOrderSettingsInListDTO TakeAwaySettings { get; set; }

    /// <summary>
    /// Gets or sets the value of DeliverySettings.
    /// </summary>
    public SmartMenuOrderSettingsInListDTO DeliverySettings { get; set; }

    /// <summary>
    /// Gets or sets the value of TableOrderSettings.
    /// </summary>
    public SmartMenuOrderSettingsInListDTO TableOrderSettings { get; set; }

    /// <summary>
    /// Gets or sets the value of UPaySettings.
    /// </summary>
    public UPaySettingsDTO UPaySettings { get; set; }
	
	/// <summary>
	/// Gets or sets the value of AdyenSettings.
	/// </summary>
	public AdyenSettingsDTO AdyenSettings { get; set; }

	public PaymentPlatformType? PlatformType { get; set; }

	public PrintTemplateInListDTO DownloadTemplate { get; set; }
}
