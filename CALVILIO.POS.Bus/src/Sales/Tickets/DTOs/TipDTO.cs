/*
 * Tip setup for a ticket: a percentage, the ticket type it applies to, the tax on the tip, the
 * ticket types and taxes already present, and whether ticket discounts are ignored. It starts at
 * zero percent and VatIncluded, with a fresh VatDTO and empty arrays.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs;

public class TipDTO
{
    public TipDTO()
    {
        TipPercentage = decimal.Zero;
        ApplyTo = TicketType.VatIncluded;
        TipTax = new VatDTO();
        IgnoreTicketDiscounts = false;
        ExistingTicketType = [];
        ExistingTaxes = [];
    }

    public decimal TipPercentage { get; set; }
    public TicketType ApplyTo { get; set; }
    public VatDTO TipTax { get; set; }
    public TicketType[] ExistingTicketType { get; set; }
    public VatDTO[] ExistingTaxes { get; set; }
    public bool IgnoreTicketDiscounts { get; set; }
}
