/*
 * Describes a service charge on a ticket with the same four fields as
 * SetTicketServiceChargeRequest, minus the ticket id. It defaults to a zero percentage on
 * TicketType.VatIncluded, with an empty VatDTO and IgnoreTicketDiscounts off.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class AppliedServiceChargeDTO
    {
        public AppliedServiceChargeDTO()
        {
            ChargePercentage = 0;
            ApplyTo = TicketType.VatIncluded;
            ChargeTax = new VatDTO();
            IgnoreTicketDiscounts = false;
        }

        public decimal ChargePercentage { get; set; }
        public TicketType ApplyTo { get; set; }
        public VatDTO ChargeTax { get; set; }
        public bool IgnoreTicketDiscounts { get; set; }
    }
}
