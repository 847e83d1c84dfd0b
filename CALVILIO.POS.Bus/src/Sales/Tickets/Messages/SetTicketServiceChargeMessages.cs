/*
 * Request sets a ticket's service charge with the same fields and defaults as
 * AppliedServiceChargeDTO plus the ticket id: zero percentage, TicketType.VatIncluded, an empty
 * VatDTO and discounts not ignored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketServiceChargeRequest : AbstractMessage
    {
        public SetTicketServiceChargeRequest()
        {
            TicketId = 0;
            ChargePercentage = 0;
            ApplyTo = TicketType.VatIncluded;
            // ChargeTax starts as a new VatDTO, so it is not null after construction.
            ChargeTax = new VatDTO();
            IgnoreTicketDiscounts = false;
        }

        public int TicketId { get; set; }
        public decimal ChargePercentage { get; set; }
        public TicketType ApplyTo { get; set; }
        public VatDTO ChargeTax { get; set; }
        public bool IgnoreTicketDiscounts { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketServiceChargeResponse : AbstractMessage
    {
        public SetTicketServiceChargeResponse()
        {
        }
    }
}
