/*
 * Maps a sale into a SaleDTO from an Invoice, DeliveryNote, SalesOrder or Ticket. The overloads
 * differ by the request or params object paired with the document, covering creation from POS or
 * take-out and the adding of payments.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services
{
    public interface ILastSaleMapper
    {
        SaleDTO Map(Invoice invoice);
        SaleDTO Map(DeliveryNote note, CreateDeliveryNoteFromPosRequest request);
        SaleDTO Map(SalesOrder order, SalesOrderParamsFromPosDTO @params);
        SaleDTO Map(SalesOrder order, SalesOrderParamsFromTakeOutDTO @params);

        SaleDTO Map(Ticket ticket, AddTicketPaymentsRequest request);
        SaleDTO Map(DeliveryNote note, AddDeliveryNotePaymentsRequest request);
        SaleDTO Map(SalesOrder order, AddSalesOrderPaymentsRequest request);
    }
}
