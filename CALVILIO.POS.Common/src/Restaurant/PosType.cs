using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

/// <summary>
/// Kind of device the POS runs on. Values are implicit, so keep the member order.
/// </summary>
public enum PosType
{
    [LocalizableDescription("ENUM_POS_TYPE_POS")]
    POS,

    [LocalizableDescription("ENUM_POS_TYPE_SMARTPHONE")]
    SMARTPHONE,

    [LocalizableDescription("ENUM_POS_TYPE_TABLET")]
    TABLET,

    // Terminal kinds that action buttons and display profiles are offered for.
    Cashier,
    Manager,
    Table,
    Autoservicio,
    BarRestaurant,
    FastFood,
    Administracion,
    Tactil,
    JunketPhone,
    Restaurant,
    Retail,
    Computer,
    TouchScreen
}
