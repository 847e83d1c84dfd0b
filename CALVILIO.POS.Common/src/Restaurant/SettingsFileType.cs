/*
 * Identifies which kind of settings file is meant: cash control, card processor, or card processor
 * for table payment.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum SettingsFileType
{
    [LocalizableDescription("ENUM_SETTINGS_FILE_TYPE_CASH_CONTROL")]
    CashControl,

    [LocalizableDescription("ENUM_SETTINGS_FILE_TYPE_CARD_PROCESSOR")]
    CardProcessor,

    [LocalizableDescription("ENUM_SETTINGS_FILE_TYPE_CARD_PROCESSOR_TABLE_PAYMENT")]
    CardProcessorTablePayment,
}
