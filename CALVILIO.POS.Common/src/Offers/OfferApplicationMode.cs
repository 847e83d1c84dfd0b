using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Offers
{
    /// <summary>
    /// AllTickets is zero, so an unset mode reads as AllTickets rather than a restricted selection.
    /// </summary>
    public enum OfferApplicationMode
    {
        [LocalizableDescription("ENUM_OFFER_APPLICATION_MODE_ALL_TICKETS")]
        AllTickets = 0,
        /// Apply as direct discount for selected customer or tickets
        [LocalizableDescription("ENUM_OFFER_TYPE_DIRECT_DISCOUNT_SELECTED_CUSTOMERS_OR_TICKETS")]
        SelectedCustomerOrTickets = 1
    }
}
