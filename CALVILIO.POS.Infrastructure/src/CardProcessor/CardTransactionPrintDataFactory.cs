/*
 * Turns the card payments of a ticket, sales order, delivery note or invoice into printable text
 * blocks. Each single-document overload first narrows its payments with
 * DocumentPrintData.GetLastPayments. The overload for several delivery notes takes every payment.
 * All of them then pass through the private overload, which keeps card payments and hands them to
 * the injected formatters that accept them.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System;
using global::System.Collections.Generic;
using global::System.Linq;

using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;

public class CardTransactionPrintDataFactory : ICardTransactionPrintDataFactory
{
    private readonly ICardTransactionPrintDataFormatter[] formatters;

    public CardTransactionPrintDataFactory(ICardTransactionPrintDataFormatter[] formatters)
    {
        this.formatters = formatters;
    }

    public string[] CreateFor(Ticket ticket, PrintTemplate template)
    {
        // Tickets pass DateTime.MinValue as the date and honour the template's ShowAllPrepayments
        // flag, while sales orders and delivery notes pass their own date and false.
        var documentPayments = DocumentPrintData.GetLastPayments(ticket.Payments.ToArray(), DateTime.MinValue, template.Parameters.ShowAllPrepayments);
        return CreateFor(documentPayments, template);
    }

    public string[] CreateFor(SalesOrder saleOrder, PrintTemplate template)
    {
        var documentPayments = DocumentPrintData.GetLastPayments(saleOrder.Payments.ToArray(), saleOrder.Date, false);
        return CreateFor(documentPayments, template);
    }

    public string[] CreateFor(DeliveryNote note, PrintTemplate template)
    {
        var documentPayments = DocumentPrintData.GetLastPayments(note.Payments.ToArray(), note.CreationDate, false);
        return CreateFor(documentPayments, template);
    }

    public string[] CreateFor(DeliveryNote[] notes, PrintTemplate template)
    {
        // Payments of all notes are combined as they are, with no last-payment selection.
        var payments = notes.SelectMany(x => x.Payments.ToArray());
        return CreateFor(payments, template);
    }

    public string[] CreateFor(Invoice invoice, PrintTemplate template)
    {
        var documentPayments = DocumentPrintData.GetLastPayments(invoice.Payments.ToArray(), invoice.CreationDate, template.Parameters.ShowAllPrepayments);
        return CreateFor(documentPayments, template);
    }

    private string[] CreateFor(IEnumerable<DocumentPayment> payments, PrintTemplate template)
    {
        // Payments whose CardTransaction equals CardTransaction.Null are dropped here, so the
        // formatters below only see real transactions.
        var cardPayments = payments.Where(x => !object.Equals(x.CardTransaction, CardTransaction.Null)).ToArray();

        // A formatter is used when it accepts the whole card set. It then receives only the
        // payments it accepts one at a time, and outputs are concatenated in formatter order. When
        // no card payments remain, a formatter that accepts an empty array, such as the null
        // formatter, still adds its output. ToDictionary keys by formatter instance, so the same
        // instance appearing twice in the array throws.
        return this.formatters
            .Where(x => x.CanFormat(cardPayments))
            .ToDictionary(x => x, x => cardPayments.Where(p => x.CanFormat(p.AsArray())))
            .SelectMany(x => x.Key.Format(x.Value.ToArray(), template))
            .ToArray();
    }
}
