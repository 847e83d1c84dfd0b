/*
 * Names two kinds of invalid scale counter format, an invalid PLU and an item sold by size and
 * colour, each tagged with a localizable description key.
 */
namespace CALVILIO.POS.Server.ScaleSystem
{
    using CALVILIO.POS.Common.Localization;

    public enum InvalidFormatForScaleCounterType
    {
        [LocalizableDescription("ENUM_INVALID_FORMAT_FOR_SCALE_COUNTER_PLU")]
        InvalidPLU = 0,

        [LocalizableDescription("ENUM_INVALID_FORMAT_FOR_SCALE_COUNTER_SOLD_BY_SIZE_AND_COLOR")]
        IsSoldBySizeAndColor = 1,
    }
}
