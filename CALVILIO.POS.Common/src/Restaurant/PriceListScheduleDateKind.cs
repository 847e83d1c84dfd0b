using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

/// <summary>
/// Defines how the scheduled date factor is calculated. 
/// </summary>
public enum PriceListScheduleDateKind
{
    /// <summary>
    /// Explicit values keep each kind's number fixed even if members are reordered. Always = 0 is
    /// the default for an unset field.
    /// </summary>
    [LocalizableDescription("ENUM_PRICE_LIST_SCHEDULE_DATE_KIND_ALWAYS")]
    Always = 0,

    [LocalizableDescription("ENUM_PRICE_LIST_SCHEDULE_DATE_KIND_SINGLE_DAY")]
    SingleDay = 1,

    [LocalizableDescription("ENUM_PRICE_LIST_SCHEDULE_DATE_KIND_DATE_RANGE")]
    DateRange = 2,
}
