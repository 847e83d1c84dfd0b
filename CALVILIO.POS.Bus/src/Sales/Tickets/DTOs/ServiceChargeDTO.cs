/*
 * Configures a service charge: its percentage, the ticket type it applies to, its VAT, whether
 * ticket discounts are ignored, and arrays of the existing ticket types and taxes. It defaults to
 * 0% on VAT-included tickets, with a new VAT object and empty arrays.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ServiceChargeDTO
    {
        public ServiceChargeDTO()
        {
            Percentage = 0;
            ApplyTo = TicketType.VatIncluded;
            Vat = new VatDTO();
            IgnoreTicketDiscounts = false;
            ExistingTicketType = new TicketType[0];
            ExistingTaxes = new VatDTO[0];
        }

        public decimal Percentage { get; set; }
        public TicketType ApplyTo { get; set; }
        public VatDTO Vat { get; set; }
        public TicketType[] ExistingTicketType { get; set; }
        public VatDTO[] ExistingTaxes { get; set; }
        public bool IgnoreTicketDiscounts { get; set; }
    }
}
