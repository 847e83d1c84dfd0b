/*
 * Five ticket line states with localization keys, numbered zero to four in the order New, pending
 * preparation, cooking, ready to serve and Served; New is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum TicketLineStatus
    {
        [LocalizableDescription("ENUM_TICKET_LINE_STATUS_NEW")]
        New = 0,
        [LocalizableDescription("ENUM_TICKET_LINE_STATUS_PENDING_PREPARATION")]
        PendingPreparation = 1,
        [LocalizableDescription("ENUM_TICKET_LINE_STATUS_COOKING")]
        Cooking = 2,
        [LocalizableDescription("ENUM_TICKET_LINE_STATUS_READY_TO_SERVE")]
        ReadyToServe = 3,
        [LocalizableDescription("ENUM_TICKET_LINE_STATUS_SERVED")]
        Served = 4
    }
}
