/*
 * Seven delivery states with localization keys, numbered zero to six in the order new, accepted,
 * rejected, preparing, prepared, delivering and delivered, with New as the default. Because
 * Rejected sits at two, between Accepted and Preparing, a numeric test such as greater than
 * Accepted also matches rejected deliveries.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant
{
    public enum DeliveryStatus
    {
        [LocalizableDescription("ENUM_DELIVERY_STATUS_NEW")]
        New = 0,

        [LocalizableDescription("ENUM_DELIVERY_STATUS_ACCEPTED")]
        Accepted = 1,

        [LocalizableDescription("ENUM_DELIVERY_STATUS_REJECTED")]
        Rejected = 2,

        [LocalizableDescription("ENUM_DELIVERY_STATUS_PREPARING")]
        Preparing =3,

        [LocalizableDescription("ENUM_DELIVERY_STATUS_PREPARED")]
        Prepared = 4,

        [LocalizableDescription("ENUM_DELIVERY_STATUS_DELIVERING")]
        Delivering = 5,

        [LocalizableDescription("ENUM_DELIVERY_STATUS_DELIVERED")]
        Delivered = 6
    }
}
