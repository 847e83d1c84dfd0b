/*
 * Carries the detail of one payment transaction: date, PSP, amount, status, error, card type,
 * document serie and number, ticket global id, OriginalPSP and the related audit events. The
 * constructor replaces every null default with an empty string, zero, MinValue, None or an empty
 * array, so a fresh instance has no null reference fields.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class AgoraPaymentsTransactionDetailsDTO
    {
        public AgoraPaymentsTransactionDetailsDTO()
        {
            this.Date = DateTime.MinValue;
            this.PSP = string.Empty;
            this.Amount = 0;
            this.Status = string.Empty;
            this.Error = AgoraPaymentsTransactionError.None;
            this.CardType = string.Empty;
            this.DocumentSerie = string.Empty;
            this.DocumentNumber = 0;
            this.TicketGlobalId = string.Empty;
            this.OriginalPSP = string.Empty;
            // Empty array rather than null, so the events can be enumerated even when none were
            // attached.
            this.AuditEvents = new AuditEventDTO[] { };
        }

        public DateTime Date { get; set; }
        public string PSP { get; set; }
        public Decimal Amount { get; set; }
        public string Status { get; set; }
        public AgoraPaymentsTransactionError Error { get; set; }
        public string CardType { get; set; }
        public string DocumentSerie { get; set; }
        public int DocumentNumber { get; set; }
        public string TicketGlobalId { get; set; }
        public string OriginalPSP { get; set; }
        public AuditEventDTO[] AuditEvents { get; set; }
    }
}
