/*
 * Base for the payment and service settings types; it holds only a type string.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class PaymentSettingsSMDTO
    {
        public string Type { get; set; }
    }
}
