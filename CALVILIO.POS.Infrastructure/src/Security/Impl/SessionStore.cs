/*
 * Keeps the current login session plus display, attendance and fingerprint settings. Setting
 * Current to a session copies its ShowLastSaleInLoginView flag, which is kept when Current is
 * later set to null. The POS and user reference strings throw while no session is set.
 */
using System;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Infrastructure.Security.Impl
{
    public class SessionStore : ISessionStore
    {
        private SessionDTO current;

        public SessionStore()
        {
            Current = null;
            DisplayProfile = new CurrentActionDisplayProfileDTO();
        }

        public bool ShowLastSaleInLoginView { get; private set; }
        public CurrentActionDisplayProfileDTO DisplayProfile { get; set; }
        public bool EnableAttendanceModule { get; set; }
        public bool UseFingerprintReader { get; set; }

        public string PosReference
        {
            get
            {
                if (!IsSessionStarted)
                {
                    throw new InvalidOperationException("No se puede obtener el PosReference si la sesión no está iniciada.");
                }

                // For example, PosId 3 and PosName "Bar" give "3-Bar".
                return $"{Current.PosId}-{Current.PosName}";
            }
        }

        public string UserReference
        {
            get
            {
                if (!IsSessionStarted)
                {
                    throw new InvalidOperationException("No se puede obtener el UserReference si la sesión no está iniciada.");
                }
                return $"{Current.UserId}-{Current.UserName}";
            }
        }

        public SessionDTO Current
        {
            get { return current; }
            set
            {
                current = value;
                if (value != null)
                {
                    ShowLastSaleInLoginView = value.ShowLastSaleInLoginView;
                }
            }
        }

        public bool IsSessionStarted
        {
            get { return Current != null; }
        }

        /// <summary>
        /// Compares absolute values, so a ticket of -120 against a limit of 100 exceeds it, and
        /// with no limit the result is false. It reads current directly, so a session must be set.
        /// </summary>
        public bool ExceedsMaxAllowedBasicInvoicePaymentAmount(TicketDTO ticket)
        {
            return current.MaxAllowedBasicInvoicePaymentAmount.HasValue
                ? Math.Abs(ticket.NetAmount) > Math.Abs(current.MaxAllowedBasicInvoicePaymentAmount.Value)
                : false;
        }
    }
}
