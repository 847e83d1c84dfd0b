using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

/// <summary>
/// Defines how location buttons display the product total amount in the POS.
/// </summary>
public enum LocationButtonAmountMode
{
    /// <summary>
    /// Shows the total amount of products consumed.
    /// </summary>
    [LocalizableDescription("ENUM_LOCATION_BUTTON_AMOUNT_CONSUMPTION_MODE")]
    Consumption,

    /// <summary>
    /// Shows the total amount of products not yet paid (balance due).
    /// </summary>
    [LocalizableDescription("ENUM_LOCATION_BUTTON_AMOUNT_BALANCE_MODE")]
    Balance
}
