/*
 * Table-order settings add pay-on-order and pay-on-delivery flags, an offers-info flag and whether
 * to ask for table companions.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class TableOrderSettingsSMDTO : PaymentSettingsSMDTO
    {
        public bool PayOnOrder { get; set; }

        public bool PayOnDelivery { get; set; }

        public bool ShowOffersInfo { get; set; }

        public bool AskForTableCompanions { get; set; }
    }
}
