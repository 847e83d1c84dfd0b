/*
 * Holds the current session and its display profile, together with flags and POS and user
 * references. It also checks whether a ticket exceeds the maximum payment amount allowed for a
 * basic invoice.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Infrastructure.Security
{
    public interface ISessionStore
    {
        SessionDTO Current { get; set; }

        bool IsSessionStarted { get; }

        bool ShowLastSaleInLoginView { get; }

        CurrentActionDisplayProfileDTO DisplayProfile { get; set; }

        bool EnableAttendanceModule { get; set; }
        string PosReference { get; }
        string UserReference { get; }
        /// <summary>
        /// This check runs against a ticket DTO using the limit held with the session.
        /// </summary>
        bool ExceedsMaxAllowedBasicInvoicePaymentAmount(TicketDTO ticket);
    }
}
