/*
 * Builds the SaleDTO summary of a completed sale from the stored document and, for most overloads,
 * the request that paid it. Each overload fills the same five fields: document id, net amount,
 * paid amount, change and serial number. The invoice overload reads all amounts from the invoice's
 * closing values. The request-based overloads take the net amount from the prepay amount, sum the
 * payment lines and ask the shared PaymentCalculator for the change. Serial numbers go through the
 * injected mapper, except for tickets.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class LastSaleMapper : ILastSaleMapper
    {
        private readonly IMapper<SerialNumber, SerialNumberDTO> serialMapper;
        /// <summary>
        /// One instance is created per mapper and shared by every overload that derives a change
        /// amount from payment lines and a prepay amount.
        /// </summary>
        private readonly PaymentCalculator calculator = new PaymentCalculator();

        public LastSaleMapper(IMapper<SerialNumber, SerialNumberDTO> serialMapper)
        {
            this.serialMapper = serialMapper;
        }
        /// <summary>
        /// This is the only overload that reads amounts from the document itself, so the result
        /// shows the values stored when the invoice was closed, not request values.
        /// </summary>
        public SaleDTO Map(Invoice source)
        {
            return new SaleDTO
                       {
                           DocumentId = source.Id,
                           NetAmount = source.ClosingAmountToPay,
                           PaidAmount = source.ClosingPaidAmount,
                           ChangeAmount = source.ClosingChangeAmount,
                           SerialNumber = serialMapper.Map(source.SerialNumber)
                       };
        }
        /// <summary>
        /// PaidAmount is the plain sum of the payment lines, so an empty list gives 0, and a null
        /// list makes the LINQ Sum throw; for example, payments of 20 and 5 give 25, while
        /// NetAmount is the PrepayAmount.
        /// </summary>
        public SaleDTO Map(DeliveryNote note, CreateDeliveryNoteFromPosRequest request)
        {
            return new SaleDTO
                       {
                           DocumentId = note.Id,
                           NetAmount = request.Params.PrepayAmount,
                           PaidAmount = request.Params.Payments.Sum(x => x.Amount),
                           ChangeAmount =
                               calculator.GetChangeAmount(request.Params.Payments, request.Params.PrepayAmount),
                           SerialNumber = serialMapper.Map(note.SerialNumber)
                       };
        }
        public SaleDTO Map(SalesOrder order, SalesOrderParamsFromPosDTO @params)
        {
            return new SaleDTO
                       {
                           DocumentId = order.Id,
                           NetAmount = @params.PrepayAmount,
                           PaidAmount = @params.Payments.Sum(x => x.Amount),
                           ChangeAmount = calculator.GetChangeAmount(@params.Payments, @params.PrepayAmount),
                           SerialNumber = serialMapper.Map(order.SerialNumber)
                       };
        }
        /// <summary>
        /// Take-out orders report all three amounts as zero; only the id and serial number come
        /// from the order, and the parameters are not read.
        /// </summary>
        public SaleDTO Map(SalesOrder order, SalesOrderParamsFromTakeOutDTO @params)
        {
            return new SaleDTO
                       {
                           DocumentId = order.Id,
                           NetAmount = 0,
                           PaidAmount = 0,
                           ChangeAmount = 0,
                           SerialNumber = serialMapper.Map(order.SerialNumber)
                       };
        }
        /// <summary>
        /// Tickets bypass the serial mapper: the ticket id becomes the number and the serie name is
        /// an empty string, so ticket 42 maps to Number 42.
        /// </summary>
        public SaleDTO Map(Ticket ticket, AddTicketPaymentsRequest request)
        {
            return new SaleDTO
                       {
                           DocumentId = ticket.Id,
                           NetAmount = request.PrepayAmount,
                           PaidAmount = request.Payments.Sum(x => x.Amount),
                           ChangeAmount = calculator.GetChangeAmount(request.Payments, request.PrepayAmount),
                           SerialNumber = new SerialNumberDTO { Number = ticket.Id, SerieName = "" }
                       };
        }
        public SaleDTO Map(DeliveryNote note, AddDeliveryNotePaymentsRequest request)
        {
            return new SaleDTO
                       {
                           DocumentId = note.Id,
                           NetAmount = request.PrepayAmount,
                           PaidAmount = request.Payments.Sum(x => x.Amount),
                           ChangeAmount = calculator.GetChangeAmount(request.Payments, request.PrepayAmount),
                           SerialNumber = serialMapper.Map(note.SerialNumber)
                       };
        }
        public SaleDTO Map(SalesOrder order, AddSalesOrderPaymentsRequest request)
        {
            return new SaleDTO
                       {
                           DocumentId = order.Id,
                           NetAmount = request.PrepayAmount,
                           PaidAmount = request.Payments.Sum(x => x.Amount),
                           ChangeAmount = calculator.GetChangeAmount(request.Payments, request.PrepayAmount),
                           SerialNumber = serialMapper.Map(order.SerialNumber)
                       };
        }
    }
}
