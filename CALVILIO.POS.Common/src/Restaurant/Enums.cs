/*
 * Enumerations of restaurant and TicketBAI settings: when to print or prompt, the tip mode, VAT
 * handling on tickets, the certificate holder type, the tax regime and the fiscal region. Every
 * member except the two mixed regimes carries a LocalizableDescription resource key.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum WhenPrint
{
    [LocalizableDescription("ENUM_WHEN_PRINT_ALWAYS")]
    Always,
    [LocalizableDescription("ENUM_WHEN_PRINT_NEVER")]
    Never,
    [LocalizableDescription("ENUM_WHEN_PRINT_ASK_USER")]
    AskUser
}

public enum WhenAskForFriendlyName
{
    [LocalizableDescription("ENUM_WHEN_ASK_FOR_FRIENDLY_NAME_NEVER")]
    Never,
    [LocalizableDescription("ENUM_WHEN_ASK_FOR_FRIENDLY_NAME_ON_OPEN_TICKET")]
    OnOpenTicket,
    [LocalizableDescription("ENUM_WHEN_ASK_FOR_FRIENDLY_NAME_ON_CLOSE_TICKET")]
    OnCloseTicket
}

public enum WhenAskForTableCompanions
{
    [LocalizableDescription("ENUM_WHEN_ASK_FOR_TABLE_COMPANIONS_NEVER")]
    Never,
    [LocalizableDescription("ENUM_WHEN_ASK_FOR_TABLE_COMPANIONS_ON_OPEN_DOCUMENT")]
    OnOpenDocument,
    [LocalizableDescription("ENUM_WHEN_ASK_FOR_TABLE_COMPANIONS_ON_CLOSE_DOCUMENT")]
    OnCloseDocument
}

public enum TipSettingsMode
{
    [LocalizableDescription("ENUM_TIP_SETTINGS_NONE_MODE")]
    None,
    [LocalizableDescription("ENUM_TIP_SETTINGS_FIXED_MODE")]
    Fixed,
    [LocalizableDescription("ENUM_TIP_SETTINGS_SUGGESTED_MODE")]
    Suggested
}

public enum TicketType
{
    [LocalizableDescription("ENUM_TICKET_TYPE_VAT_NOT_INCLUDED")]
    VatNotIncluded,
    [LocalizableDescription("ENUM_TICKET_TYPE_VAT_INCLUDED")]
    VatIncluded
}

public enum TicketBAICertType
{
    [LocalizableDescription("ENUM_TICKET_BAI_CERT_TYPE_PHYSICAL_PERSON")]
    PhysicalPerson,
    [LocalizableDescription("ENUM_TICKET_BAI_CERT_TYPE_LEGAL_PERSON")]
    LegalPerson
}

/// <summary>
/// Members have explicit values, so casting to int gives 1, 51, 52, 53 or 54 rather than the
/// declaration position, and 2 to 50 match no member.
/// </summary>
public enum TicketBAITaxRegime
{
    [LocalizableDescription("ENUM_TICKET_BAI_GENERAL_TAX_REGIMEN")]
    General = 1,
    [LocalizableDescription("ENUM_TICKET_BAI_SURCHARGE_TAX_REGIMEN")]
    Surcharge = 51,
    [LocalizableDescription("ENUM_TICKET_BAI_SIMPLIFIED_TAX_REGIMEN")]
    Simplified = 52,
    // Mixed regimes the Vizcaya submitter tells apart from the plain simplified one.
    MixedSimplifiedInOtherEpigraphs = 53,
    /// <summary>
    /// Like the member above, it has no LocalizableDescription attribute.
    /// </summary>
    MixedSpecializedSimplifiedInOtherEpigraphs = 54,
}

/// <summary>
/// Values are implicit (Alava 0, Vizcaya 1, Guipuzcoa 2), so inserting or reordering members
/// changes the integer behind each region.
/// </summary>
public enum TicketBAIFiscalRegion
{
    [LocalizableDescription("ENUM_TICKET_BAI_FISCAL_REGION_ALAVA")]
    Alava,
    [LocalizableDescription("ENUM_TICKET_BAI_FISCAL_REGION_VIZCAYA")]
    Vizcaya,
    [LocalizableDescription("ENUM_TICKET_BAI_FISCAL_REGION_GUIPUZCOA")]
    Guipuzcoa
}
