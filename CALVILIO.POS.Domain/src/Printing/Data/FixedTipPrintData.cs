/*
 * Builds the fixed-tip figures printed on a document. Suggested works forward from a ticket's
 * amount and the configured rate. Registered starts from the tips recorded on an invoice's
 * payments and works back to the tax split and the effective percentage. Both choose their base by
 * the same mapping of ApplyTo and IgnoreTicketDiscounts to a net or gross amount, with or without
 * discounts. Setters are private, so instances come only from these two factories.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Printing.Data;

public class FixedTipPrintData
{
    public decimal TipPercentage { get; private set; }
    public bool HasTax { get; private set; }
    public decimal TaxPercentage { get; private set; }
    /// <summary>
    /// TipGrossAmount holds the tip before tax and TipNetAmount the tip with tax added, e.g. 5.00
    /// and 6.05 when the tip tax rate is 0.21.
    /// </summary>
    public decimal TipGrossAmount { get; private set; }
    public decimal TipTaxAmount { get; private set; }
    public decimal TipNetAmount { get; private set; }
    public decimal TotalWithTipIncluded { get; private set; }

    public static FixedTipPrintData Suggested(Ticket ticket, FixedTipSettings settings)
    {
        var printData = new FixedTipPrintData { TipPercentage = settings.TipRate * 100, HasTax = !Equals(settings.TipVat, Vat.Null), TaxPercentage = settings.TipVat.VatPercentage, };

        var baseToCalculateSuggestedTip = GetBaseAmountToCalculateSuggestedTip(ticket, settings);

        // Example: a base of 50.00 and a TipRate of 0.10 give a gross tip of 5.00. A TipVat rate
        // of 0.21 then adds 1.05 of tax, so TipNetAmount is 6.05.
        printData.TipGrossAmount = Math.Mult(new[] { baseToCalculateSuggestedTip, settings.TipRate }, 2);
        printData.TipTaxAmount = Math.Mult(new[] { printData.TipGrossAmount, settings.TipVat.VatRate }, 2);
        printData.TipNetAmount = printData.TipGrossAmount + printData.TipTaxAmount;
        // The tip is added to what is still pending on the ticket, not to the ticket's full
        // amount.
        printData.TotalWithTipIncluded = ticket.PendingAmount + printData.TipNetAmount;

        return printData;
    }

    private static decimal GetBaseAmountToCalculateSuggestedTip(Ticket ticket, FixedTipSettings settings)
    {
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatNotIncluded && settings.IgnoreTicketDiscounts) return ticket.AmountWithoutDiscounts.Net;
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatNotIncluded && !settings.IgnoreTicketDiscounts) return ticket.Amount.Net;
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatIncluded && settings.IgnoreTicketDiscounts) return ticket.AmountWithoutDiscounts.Gross;
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatIncluded && !settings.IgnoreTicketDiscounts) return ticket.Amount.Gross;
        // Reached only when ApplyTo is neither VatNotIncluded nor VatIncluded.
        throw new ArgumentOutOfRangeException();
    }

    public static FixedTipPrintData Registered(Documents.Invoice invoice, FixedTipSettings settings)
    {
        var printData = new FixedTipPrintData { HasTax = !Equals(settings.TipVat, Vat.Null), TaxPercentage = settings.TipVat.VatPercentage, };

        printData.TipNetAmount = invoice.Payments.Sum(x => x.TipAmount);
        // Works backwards from the recorded tips: 6.05 at a 0.21 rate gives 5.00 gross. Taking the
        // tax as the remainder keeps gross plus tax equal to the recorded total whatever the
        // division rounds to.
        printData.TipGrossAmount = Math.Div(printData.TipNetAmount, decimal.One + settings.TipVat.VatRate, 2);
        printData.TipTaxAmount = printData.TipNetAmount - printData.TipGrossAmount;
        printData.TotalWithTipIncluded = invoice.Amount.Net + printData.TipNetAmount;

        var totalToCalculateTip = GetTotalAmountToCalculateRegisteredTip(invoice, settings);

        // Effective percentage is the gross tip over the chosen base, e.g. 5.00 over 50.00 gives
        // 10. A zero base would divide by zero, so the configured rate is shown instead.
        if (totalToCalculateTip != decimal.Zero) printData.TipPercentage = 100 * printData.TipGrossAmount / totalToCalculateTip;
        else printData.TipPercentage = settings.TipRate * 100;

        return printData;
    }

    private static decimal GetTotalAmountToCalculateRegisteredTip(Documents.Invoice invoice, FixedTipSettings settings)
    {
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatNotIncluded && !settings.IgnoreTicketDiscounts) return invoice.Amount.Net;
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatNotIncluded && settings.IgnoreTicketDiscounts) return invoice.AmountWithoutDiscounts.Net;
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatIncluded && !settings.IgnoreTicketDiscounts) return invoice.Amount.Gross;
        if (settings.ApplyTo == CALVILIO.POS.Common.Restaurant.TicketType.VatIncluded && settings.IgnoreTicketDiscounts) return invoice.AmountWithoutDiscounts.Gross;
        throw new ArgumentOutOfRangeException();
    }
}
