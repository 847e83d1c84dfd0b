using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

/// <summary>
/// Scale system in use. Label keys use the SCALE_SYSTEM_TYPE prefix, so new members should too.
/// </summary>
public enum ScaleType
{
    [LocalizableDescription("ENUM_SCALE_SYSTEM_TYPE_DIBAL")]
    Dibal,

    [LocalizableDescription("ENUM_SCALE_SYSTEM_TYPE_EPELSA")]
    Epelsa,

    // Scales that read a price table exported by a program at ScaleSystemExporterPath.
    TableExported,
}
