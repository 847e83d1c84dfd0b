using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

/// <summary>
/// Action to perform when a location is selected. 
/// Use LocalizableDescription instead of Description because of complex cases.
/// </summary>
public enum OnSelectLocationAction
{
    /// <summary>
    /// Load opened ticket or create new one.
    /// </summary>
    [LocalizableDescription("ENUM_ON_SELECT_LOCATION_ACTION_LOAD_OPENED_OR_CREATE_NEW_TICKET")]
    LoadOpenedOrCreateNewTicket,

    /// <summary>
    /// Load ticket by user or create new one.
    /// </summary>
    [LocalizableDescription("ENUM_ON_SELECT_LOCATION_ACTION_LOAD_BY_USER_OR_CREATE_NEW_TICKET")]
    LoadByUserOrCreateNewTicket,

    /// <summary>
    /// Always create new ticket.
    /// </summary>
    [LocalizableDescription("ENUM_ON_SELECT_LOCATION_ACTION_CREATE_NEW_TICKET")]
    AlwaysCreateNewTicket
}
