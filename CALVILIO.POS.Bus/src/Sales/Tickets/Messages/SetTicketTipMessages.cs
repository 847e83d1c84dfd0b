/*
 * Request sets a tip on a ticket with the same shape as the service charge request, using
 * TipPercentage and TipTax instead. Defaults are zero percentage, TicketType.VatIncluded, an empty
 * VatDTO and IgnoreTicketDiscounts false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketTipRequest : AbstractMessage
    {
        public SetTicketTipRequest()
        {
            TicketId = 0;
            TipPercentage = 0;
            ApplyTo = TicketType.VatIncluded;
            // TipTax is not null after construction.
            TipTax = new VatDTO();
            IgnoreTicketDiscounts = false;
        }

        public int TicketId { get; set; }
        public decimal TipPercentage { get; set; }
        public TicketType ApplyTo { get; set; }
        public VatDTO TipTax { get; set; }
        public bool IgnoreTicketDiscounts { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketTipResponse : AbstractMessage
    {
        public SetTicketTipResponse()
        {
        }
    }
}
