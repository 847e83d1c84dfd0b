/*
 * Adds a single offers-info flag to the base payment settings.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class ScanAndPaySettingsSMDTO : PaymentSettingsSMDTO
    {
        public bool ShowOffersInfo { get; set; }
    }
}
