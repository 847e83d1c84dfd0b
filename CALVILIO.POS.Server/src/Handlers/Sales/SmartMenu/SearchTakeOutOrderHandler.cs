/*
 * Looks up a take-out sales order by serie and number and returns it as a SalesOrderDTO together
 * with print previews. Process returns an empty response when no order matches. Otherwise it picks
 * the terminal for the previews: the sender's terminal when the request has one, else the terminal
 * that opened the order's ticket. It then builds a print job batch for that terminal and order and
 * maps each preview. GetOrderDTO flattens the order, its ticket, its stored buyer data, the
 * repository customer's contact details and whether an invoice exists into a single DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu
{
    public class SearchTakeOutOrderHandler : AutoCommitMessageHandler<SearchTakeOutOrderRequest>
    {
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPosRepository posRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> printMapper;

        public SearchTakeOutOrderHandler(ISalesOrderRepository salesOrderRepository, ICustomerRepository customerRepository,
            IInvoiceRepository invoiceRepository, IPosRepository posRepository,
            IPrintJobBatchFactory batchFactory, IMapper<PrintPreview, PrintPreviewDTO> printMapper)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.customerRepository = customerRepository;
            this.invoiceRepository = invoiceRepository;
            this.posRepository = posRepository;
            this.batchFactory = batchFactory;
            this.printMapper = printMapper;
        }

        /// <summary>
        /// Finds the order by serie and number; when there is none the response keeps its empty
        /// result. Previews are built for the calling terminal, or the ticket's opener when the
        /// request comes from none.
        /// </summary>
        protected override AbstractMessage Process(SearchTakeOutOrderRequest request)
        {
            var salesOrder = salesOrderRepository.GetBySerialNumber(request.Serie, request.Number);
            if (salesOrder == null)
                return new SearchTakeOutOrderResponse();

            // Requests without a sender terminal, for example from outside any terminal, fall back
            // to salesOrder.Ticket.OpenerPos.
            var pos = request.Sender.PosId.HasValue ? posRepository.FindById(request.Sender.PosId.Value) : salesOrder.Ticket.OpenerPos;
            return new SearchTakeOutOrderResponse
            {
                Result = new SearchTakeOutOrderResultDTO
                {
                    SalesOrder = GetOrderDTO(salesOrder),
                    Previews = batchFactory.Create(pos, salesOrder).GetPrintPreview().Select(printMapper.Map).ToArray()
                }
            };
        }

        private SalesOrderDTO GetOrderDTO(SalesOrder salesOrder)
        {
            // The customer is reloaded only for its telephone and email. Every other buyer field
            // comes from the order's own Customer data.
            var customer = customerRepository.FindById(salesOrder.Customer.Id);
            // The invoice is looked up by ticket id solely to set IsInvoiced: a found invoice
            // means true.
            var invoice = invoiceRepository.FindByTicketId(salesOrder.Ticket.Id);

            var orderDTO = new SalesOrderDTO()
            {
                Id = salesOrder.Id,
                TicketGlobalId = salesOrder.Ticket.GlobalId,
                TicketId = salesOrder.Ticket.Id,
                DeliveryDate = salesOrder.DeliveryDate
            };

            // The buyer block is copied from the customer data held on the order. It can therefore
            // differ from the reloaded repository customer.
            orderDTO.Customer = new BuyerCustomerDTO()
            {
                Id = salesOrder.Customer.Id,
                Cif = salesOrder.Customer.Cif,
                BusinessName = salesOrder.Customer.BusinessName,
                FiscalName = salesOrder.Customer.FiscalName,
                DiscountRate = salesOrder.Customer.DiscountRate,
                ApplySurcharge = salesOrder.Customer.ApplySurcharge,
                CountryCode = salesOrder.Customer.CountryCode,
                Address = new AddressDTO
                {
                    City = salesOrder.Customer.Address.City,
                    Region = salesOrder.Customer.Address.Region,
                    Street = salesOrder.Customer.Address.Street,
                    ZipCode = salesOrder.Customer.Address.ZipCode
                }
            };

            orderDTO.CreationDate = salesOrder.Date;
            orderDTO.NetAmount = salesOrder.Amount.Net;
            orderDTO.Notes = salesOrder.Notes;
            orderDTO.UserName = salesOrder.User.Name;
            orderDTO.PendingAmount = salesOrder.PendingAmount;
            orderDTO.PrepaidAmount = salesOrder.PrepaidAmount;
            orderDTO.Serie = salesOrder.SerialNumber.SerieName;
            orderDTO.Number = salesOrder.SerialNumber.Number;
            orderDTO.Location = salesOrder.Location.SaleLocationName;
            // True when any line is past the New status and not cancelled. A ticket whose lines
            // are all New or cancelled yields false, and so does a ticket with no lines.
            orderDTO.HasOrderedOrRequestedLines = salesOrder.Ticket.Lines.Any(l => l.Status != TicketLineStatus.New && !l.IsCancelled);
            // The number is padded to six digits after a dash: serie "A" with number 42 gives
            // "A-000042". Numbers with more than six digits are printed in full.
            orderDTO.SerialNumber = string.Format("{0}-{1:D6}", salesOrder.SerialNumber.SerieName, salesOrder.SerialNumber.Number);
            orderDTO.CustomerPhone = customer.Telephone;
            orderDTO.CustomerEmail = customer.Email;
            orderDTO.DeliveryStatus = salesOrder.DeliveryStatus;
            orderDTO.Type = salesOrder.Type;
            orderDTO.IsInvoiced = invoice != null;
            // An order counts as frozen exactly when it has a FrozenDate.
            orderDTO.IsFrozen = salesOrder.FrozenDate.HasValue;
            orderDTO.DeliveryPerson = salesOrder.DeliveryPerson.Name;
            // Built as "street - (zip - city)" from the delivery address, for example street S,
            // zip Z and city C give "S - (Z - C)".
            orderDTO.AddressSummary = $"{salesOrder.DeliveryAddress.Street} - ({salesOrder.DeliveryAddress.ZipCode} - {salesOrder.DeliveryAddress.City})";
            // Without a preferred payment method the id stays null and the name becomes an empty
            // string.
            orderDTO.PreferredPaymentMethodId = salesOrder.PreferredPaymentMethod?.Id;
            orderDTO.PreferredPaymentMethodName = salesOrder.PreferredPaymentMethod != null ? salesOrder.PreferredPaymentMethod.Name : string.Empty;
            // The table companions are taken directly from the order's ticket.
            orderDTO.TableCompanions = salesOrder.Ticket.TableCompanions;

            return orderDTO;
        }
    }
}
