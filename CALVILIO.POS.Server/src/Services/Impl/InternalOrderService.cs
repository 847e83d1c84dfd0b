/*
 * Turns a purchase order sent to an internal supplier into a sales order on the supplier side, and
 * cancels that sales order when the purchase confirmation is undone. CreateFromPurchaseOrder finds
 * the internal customer from the order's warehouse and the internal supplier from its supplier,
 * and checks both. It then builds and saves a ticket with lines priced from the purchase lines,
 * wraps the ticket in a SalesOrder and writes an audit event. CancelFromPurchaseOrder finds sales
 * orders whose customer document number is the purchase order's serial number, and cancels the one
 * that is not frozen through the sales order service. Both paths build their sender from the
 * supplier's POS and user through GetSender.
 */
using System;
using System.Linq;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Holds only injected collaborators and keeps no state between calls, so the two public
    /// operations are independent of each other.
    /// </summary>
    public class InternalOrderService : CALVILIO.POS.Domain.Services.IInternalOrderService
    {
        private readonly IInternalSupplierRepository internalSupplierRepository;
        private readonly IInternalCustomerRepository internalCustomerRepository;
        private readonly ITicketFactory ticketFactory;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly ITicketRepository ticketRepository;
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly ISalesOrderService salesOrderService;
        private readonly IAuditEventDAO audit;
        private readonly IMessageFactory messageFactory;

        public InternalOrderService(ITicketFactory ticketFactory,
            ISaleCenterRepository saleCenterRepository,
            ISaleFormatRepository saleFormatRepository,
            ITicketRepository ticketRepository,
            IInternalSupplierRepository internalSupplierRepository,
            IInternalCustomerRepository internalCustomerRepository,
            ICreateDocumentParamsFactory paramsFactory,
            ISalesOrderRepository salesOrderRepository,
            ISalesOrderService salesOrderService,
            IAuditEventDAO audit,
            IMessageFactory messageFactory,
            IInvoiceRepository invoiceRepository,
            IDeliveryNoteRepository deliveryNoteRepository)
        {
            this.ticketFactory = ticketFactory;
            this.saleCenterRepository = saleCenterRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.ticketRepository = ticketRepository;
            this.internalSupplierRepository = internalSupplierRepository;
            this.internalCustomerRepository = internalCustomerRepository;
            this.paramsFactory = paramsFactory;
            this.salesOrderRepository = salesOrderRepository;
            this.salesOrderService = salesOrderService;
            this.audit = audit;
            this.messageFactory = messageFactory;
            this.invoiceRepository = invoiceRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;
        }

        public SalesOrder CreateFromPurchaseOrder(PurchaseOrder purchaseOrder)
        {
            // The purchase order's warehouse must belong to an internal customer; if no match is
            // found, GetValueOrThrow raises with a localized message that names the warehouse.
            var ic = internalCustomerRepository.FindByWarehouseId(purchaseOrder.Warehouse.Id)
                 .GetValueOrThrow(Localize.Text(Msg.MSG_CANNOT_CREATE_SALESORDER_FROM_PURCHASEORDER_IF_THE_WAREHOUSE_DOES_NOT_BELONG_TO_AN_INTERNALCUSTOMER, purchaseOrder.Warehouse));

            if (ic.Customer.IsDeleted)
            {
                throw new DomainException(Localize.Text(Msg.MSG_INTERNAL_CUSTOMER_HAS_BEEN_DELETED, ic.Customer.FiscalName));
            }
            if (ic.CustomerWarehouse.IsDeleted)
            {
                throw new DomainException(Localize.Text(Msg.MSG_INTERNAL_CUSTOMER_WAREHOUSE_HAS_BEEN_DELETED, ic.CustomerWarehouse.Name, ic.Customer.FiscalName));
            }

            // The customer's price list must be VAT-exclusive. Any other ticket type stops the
            // conversion before a ticket is built.
            if (ic.Customer.PriceList.TicketType != TicketType.VatNotIncluded)
            {
                throw new DomainException(Localize.Text(Msg.MSG_INTERNAL_CUSTOMER_PRICE_LIST_VAT_INCLUDED, ic.Customer.PriceList.Name));
            }

            // The supplier must be registered as internal. Its POS, user and location are used
            // below for the ticket, the warehouse and the audit sender.
            var internalSupplier = internalSupplierRepository.FindBySupplierId(purchaseOrder.Supplier.Id)
                .GetValueOrThrow(Localize.Text(Msg.MSG_CANNOT_CREATE_SALESORDER_FROM_PURCHASEORDER_IF_THE_SUPPLIER_IS_NOT_INTERNAL, purchaseOrder.Supplier.FiscalName));

            if (internalSupplier.User.IsDeleted)
            {
                throw new DomainException(Localize.Text(Msg.MSG_USER_DELETED_ON_INTERNAL_SUPPLIER, internalSupplier.Supplier.FiscalName, internalSupplier.User.Name));
            }

            // A missing sale center comes back as null and is reported as deleted, naming the
            // supplier.
            var saleCenter = saleCenterRepository.FindById(internalSupplier.Location.SaleCenterId);

            if (saleCenter == null)
            {
                throw new DomainException(Localize.Text(Msg.MSG_INTERNAL_CUSTOMER_SALE_CENTER_HAS_BEEN_DELETED, internalSupplier.Supplier.FiscalName));
            }

            // The location never asks for table companions or a friendly name, so the ticket can
            // be built with no user prompts.
            var saleLocation = new TicketLocation(internalSupplier.Location.SaleCenterId, internalSupplier.Location.SaleCenterName,
                                                internalSupplier.Location.SaleLocationName, WhenAskForTableCompanions.Never, WhenAskForFriendlyName.Never, false);

            var buyerCustomer = new BuyerCustomer(ic.Customer.Id, ic.Customer.Cif, ic.Customer.FiscalName, ic.Customer.BusinessName,
                                                ic.Customer.DiscountRate, ic.Customer.ApplySurcharge, ic.Customer.CountryCode, ic.Customer.Address);
            
            // Uses the POS business day when the POS has an open day, and otherwise the purchase
            // order date. The same date goes to the ticket and to the sales order parameters.
            DateTime businessDate = internalSupplier.Pos.IsDayOpened ? internalSupplier.Pos.GetBusinessDay() : purchaseOrder.OrderDate;
            var newSalesOrderTicket = ticketFactory.CreateFor(saleLocation, internalSupplier.Pos, internalSupplier.User, businessDate);


            // A POS with no warehouse of its own (Warehouse.Null) takes its stock from the sale
            // center's warehouse. Every ticket line is booked against this warehouse.
            var warehouse = internalSupplier.Pos.Warehouse.Equals(Warehouse.Null) ? saleCenter.Warehouse : internalSupplier.Pos.Warehouse;

            // Customer discounts and offers are switched off. Only the purchase order's own
            // discount rate is applied, so ticket prices follow the purchase lines.
            newSalesOrderTicket.SetBuyerCustomer(buyerCustomer, ic.Customer.PriceList, saleCenter.PriceList, applyCustomerDiscounts: false, reapplyOffers: false);
            newSalesOrderTicket.SetDiscountRate(purchaseOrder.DiscountRate, internalSupplier.User.Id);
            newSalesOrderTicket.DisableOffers();

            // Join is an inner join on product id. A purchase line whose product has no base sale
            // format gets no ticket line, and each matching pair gets its own line, so two
            // purchase lines for one product give two ticket lines.
            saleFormatRepository.FindBaseByProduct(purchaseOrder.Lines.Select(x => x.Product.Id).ToArray())
                            .Join(purchaseOrder.Lines,
                            sf => sf.Product.Id,
                            line => line.Product.Id,
                            (sf, line) => new { SaleFormatId = sf.Id, SaleFormatName = sf.Name, SaleFormatRatio = sf.Ratio, SaleformatProductName = sf.Product.Name, line.PricePerPurchaseUnit, line.Notes,
                            sf.Product.Vat, LineProduct = line.Product, OrderQuantityInPurchaseUnit = line.OrderedQuantityInPurchaseUnit, PurchaseUnit = line.Product.Unit, sf.Product.PrintMode })
                            .Each(x =>
                                {
                                    // The unit price is converted from the purchase unit to the
                                    // base unit. For example, a box with UnitToBaseFactor 12
                                    // priced at 24 gives a price of 2 per base unit.
                                    var soldProduct = SoldProduct.Standard(x.SaleFormatId, x.SaleFormatName, x.SaleFormatRatio, x.SaleformatProductName, x.PricePerPurchaseUnit / x.PurchaseUnit.UnitToBaseFactor, x.Vat.Id,
                                        x.Vat.VatRate, x.Vat.SurchargeRate, PreparationOptions.Null, newSalesOrderTicket.PriceList.Id, x.PrintMode, SoldLot.Null, x.LineProduct.Size, x.LineProduct.Color);
                                    // The quantity is scaled the other way: 3 boxes with factor 12
                                    // become 36 base units. At 2 each, the line total still
                                    // matches the purchase line's 3 × 24.
                                    var soldLine = newSalesOrderTicket.AddLine(internalSupplier.User.Id, warehouse.Id, soldProduct, Array.Empty<SoldProduct>(), x.OrderQuantityInPurchaseUnit * x.PurchaseUnit.UnitToBaseFactor);
                                    string notes = x.Notes;
                                    // When the purchase unit is not the base unit, the original
                                    // quantity and unit name are added to the note, for example "
                                    // (3 x Box)". The format shows at most three decimals.
                                    if(!x.PurchaseUnit.IsBase)
                                    {
                                        notes += $" ({x.OrderQuantityInPurchaseUnit:#,##0.###} x {x.PurchaseUnit.Name})";
                                    }

                                    // Trim removes the leading space left when the line had no
                                    // notes of its own. A line with only whitespace notes gets no
                                    // note.
                                    if(!string.IsNullOrWhiteSpace(notes))
                                    {
                                        newSalesOrderTicket.AddNote(soldLine,notes.Trim());
                                    }
                                });


            // The ticket is saved first, and the sales order is then created from the saved
            // ticket.
            ticketRepository.Save(newSalesOrderTicket);

            // The purchase order serial number becomes the customer document number.
            // CancelFromPurchaseOrder later finds the related sales orders by this number.
            var salesOrderParams = paramsFactory.SalesOrderParamsFromInternalPurchase(
                    new SalesOrderParamsPurchaseOrderDTO
                    {
                        CustomerDocumentNumber = purchaseOrder.SerialNumber.ToString(),
                        DeliveryDate = purchaseOrder.DeliveryDate,
                        Notes = purchaseOrder.Notes,
                    },
                    internalSupplier, ic, businessDate);

            var salesOrder = SalesOrder.Create(salesOrderParams, newSalesOrderTicket);

            var sender = GetSender(internalSupplier.Pos, internalSupplier.User);

            // The audit text records the serial number, the customer and the net paid amount,
            // which is the sum of each payment's paid amount minus its change.
            audit.Register(Audit.Event(AuditEventType.SalesOrder_Create, sender, salesOrder.Ticket.GlobalId)
                .Text(Msg.MSG_CREATE_SALES_ORDER, salesOrder.SerialNumber, Audit.String(salesOrder.Customer), salesOrder.Payments.Sum(x => x.PaidAmount - x.ChangeAmount))
                .Details(Audit.Details(salesOrder, false)));

            return salesOrder;

        }

        public void CancelFromPurchaseOrder(PurchaseOrder purchaseOrder)
        {
            // Materialized once with ToArray, because the checks below enumerate the list several
            // times.
            var salesOrders = salesOrderRepository.FindByCustomerDocumentNumber(purchaseOrder.SerialNumber.ToString()).ToArray();

            // Any related sales order with an invoice blocks the cancellation. Invoices are
            // checked before delivery notes, so an order with both reports the invoice.
            if(salesOrders.Any(x=>invoiceRepository.FindByTicketId(x.Ticket.Id) != null))
            {
                throw new InvalidOperationException(Localize.Text(Msg.MSG_CANNOT_UNDO_CONFIRM_PURCHASE_ORDER_RELATED_HAS_INVOICE));
            }

            if (salesOrders.Any(x => deliveryNoteRepository.FindByTicketId(x.Ticket.Id) != null))
            {
                throw new InvalidOperationException(Localize.Text(Msg.MSG_CANNOT_UNDO_CONFIRM_PURCHASE_ORDER_RELATED_HAS_DELIVERY_NOTES));
            }

            // SingleOrDefault gives null when no order matches, which covers both an empty list
            // and all orders frozen; both cases report the frozen message. It throws if more than
            // one unfrozen order shares the document number.
            var salesOrder = salesOrders.SingleOrDefault(x=>!x.IsFrozen);

            if (salesOrder == null)
            {
                throw new InvalidOperationException(Localize.Text(Msg.MSG_CANNOT_UNDO_CONFIRM_PURCHASE_ORDER_RELATED_SALES_ORDER_IS_FROZEN));
            }

            // The supplier is looked up again, the same way as on creation, to get the POS and
            // user in whose name the cancellation is made.
            var internalSupplier = internalSupplierRepository.FindBySupplierId(purchaseOrder.Supplier.Id)
                .GetValueOrThrow(Localize.Text(Msg.MSG_CANNOT_CREATE_SALESORDER_FROM_PURCHASEORDER_IF_THE_SUPPLIER_IS_NOT_INTERNAL, purchaseOrder.Supplier.FiscalName));

            if (internalSupplier.User.IsDeleted)
            {
                throw new DomainException(Localize.Text(Msg.MSG_USER_DELETED_ON_INTERNAL_SUPPLIER, internalSupplier.Supplier.FiscalName, internalSupplier.User.Name));
            }

            var senderDTO = GetSender(internalSupplier.Pos, internalSupplier.User);

            // Cancels as an admin with the current system date and time. If Cancel returns false,
            // its message is raised as an OperationException.
            if(!salesOrderService.Cancel(senderDTO, salesOrder.Id,
                    CancelSalesOrderParams.FromAdmin(internalSupplier.Pos, SystemTime.Today(), SystemTime.Now()), out var message))
            {
                throw new OperationException(message);
            }
        }

        /// <summary>
        /// Fills the factory's sender with the user and POS. A missing user or POS leaves the id as
        /// null and the name as an empty string.
        /// </summary>
        private SenderDTO GetSender(Maybe<PosBase> pos, Maybe<User> user)
        {
            var sender = messageFactory.GetSender();
            sender.UserId = user.Convert(x=>(int?)x.Id).GetValueOr(default(int?));
            sender.UserName = user.Convert(x=>x.Name).GetValueOr("");
            sender.PosId = pos.Convert(x => (int?)x.Id).GetValueOr(default(int?));
            sender.PosName = pos.Convert(x => x.Name).GetValueOr("");

            return sender;
        }
    }
}
