/*
 * Take-away adds one minimum order amount and one delivery time to the take-out settings.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class TakeAwaySettingsSMDTO : TakeOutSettingsSMDTO
    {
        public decimal MinOrderAmount { get; set; }

        public int DeliveryTimeInMinutes { get; set; }
    }
}
