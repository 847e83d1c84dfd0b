/*
 * Holds fixed tip settings: a percentage, a ticket type, an optional tax and a flag for ignoring
 * ticket discounts. TipTax starts null, so readers must allow for the case of no tax.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    public class FixedTipSettingsDTO
    {
        public FixedTipSettingsDTO()
        {
            TipPercentage = decimal.Zero;
            TipType = TicketType.VatNotIncluded;
            TipIgnoreTicketDiscounts = false;
            TipTax = null;
        }

        public decimal TipPercentage { get; set; }

        public TicketType TipType { get; set; }

        public VatDTO TipTax { get; set; }

        public bool TipIgnoreTicketDiscounts { get; set; }
    }
}
