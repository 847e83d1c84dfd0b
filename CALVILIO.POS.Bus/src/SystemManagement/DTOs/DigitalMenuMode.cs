/*
 * Defines the digital menu modes, each tagged with a localization key for its display text.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public enum DigitalMenuMode
{
    [LocalizableDescription("ENUM_DIGITAL_MENU_MODE_SCANANDPAY")]
    ScanAndPay = 0,
    [LocalizableDescription("ENUM_DIGITAL_MENU_MODE_TABLEORDER")]
    TableOrder = 1,
    [LocalizableDescription("ENUM_DIGITAL_MENU_MODE_TAKEOUT")]
    TakeOut = 2,
    /// <summary>
    /// A value of its own, not a flag combination: 0|1 gives 1, not 3.
    /// </summary>
    [LocalizableDescription("ENUM_DIGITAL_MENU_MODE_SCAN_AND_PAY_AND_TABLE_ORDER")]
    ScanAndPayAndTableOrder = 3,
}
