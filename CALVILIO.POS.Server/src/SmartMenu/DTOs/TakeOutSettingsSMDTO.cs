/*
 * Base for take-away and delivery settings. It holds the payment options, the other-day and
 * delivery-time choices, a MaxOrderDays count, service windows and an optional price list id.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class TakeOutSettingsSMDTO : PaymentSettingsSMDTO
    {
        public bool PayOnOrder { get; set; }

        public bool PayOnDelivery { get; set; }

        public bool AskForPaymentMethodOnDelivery { get; set; }

        public bool AllowOrdersForAnotherDay { get; set; }

        public bool AllowSelectDeliveryTime { get; set; }

        public TakeOutServiceSMDTO[] Services { get; set; }

        public bool AskForTableCompanions { get; set; }

        public int MaxOrderDays { get; set; }

        /// <summary>
        /// Nullable, unlike OrderSMDTO.PriceListId, so an unset value is not confused with id 0.
        /// </summary>
        public int? PriceListId { get; set; }
    }
}
