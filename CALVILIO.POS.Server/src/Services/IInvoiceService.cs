/*
 * Declares the server's invoice operations: every method takes the calling SenderDTO, a source
 * document id or array of ids, and a parameter object. All return an Invoice except Reopen, which
 * turns an invoice id back into a Ticket.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services;

public interface IInvoiceService
{
    Invoice CreateFromOrder(SenderDTO sender, int orderId, CreateInvoiceParams @params);
    Invoice CreateFromTicket(SenderDTO sender, int ticketId, CreateInvoiceParams @params);
    Invoice CreateFromNotes(SenderDTO sender, int[] noteIds, CreateInvoiceParams @params);
		
    Invoice RefundFromInvoice(SenderDTO sender, int invoiceId, CreateRefundParams @params);
    Invoice RefundFromTicket(SenderDTO sender, int ticketId, CreateRefundParams @params);
    Invoice RefundFromNotes(SenderDTO sender, int[] noteIds, CreateRefundParams @params);
    Invoice RefundFromSalesOrder(SenderDTO sender, int orderId, CreateRefundParams @params);

    /// <summary>
    /// Takes the same CreateInvoiceParams as the Create methods, but for an existing invoice id.
    /// </summary>
    Invoice ChangePayments(SenderDTO sender, int invoiceId, CreateInvoiceParams @params);
    Ticket Reopen(SenderDTO sender, int invoiceId, ReopenInvoiceParams @params);
    Invoice ConvertToStandard(SenderDTO sender, int invoiceId, ConvertToStandardParams @params);
}
