/*
 * Imports documents received through integration services, covering tickets, outgoing delivery
 * notes, incoming delivery notes and sales orders. Every id in the model is checked against the
 * GlobalData snapshot or a repository, and then the domain objects are built through factories and
 * document services. The lookup helpers share one pattern: find by id, and throw an
 * ArgumentException carrying the caller's localized message when the entity is missing or has a
 * DeletionDate. SaveTicket builds and saves the ticket that the delivery-note and sales-order
 * imports then hand, by id, to their services. A re-imported document found by serie and number is
 * either kept or deleted and rebuilt, and the isReimport flag that results drives the OnlyIfNew
 * print and prepare options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Loyalty;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using log4net;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public abstract partial class DocumentImporter<TDocument, TModel> : Importer<TDocument, TModel>
        where TModel : class
    {
        protected readonly ICustomerRepository customerRepository;
        protected readonly ISupplierRepository supplierRepository;
        private readonly ITicketFactory ticketFactory;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IWarehouseRepository warehouseRepository;
        /// <summary>
        /// Receives the workplace id and ticket global id of every outgoing delivery note or sales
        /// order deleted so it can be rebuilt by a re-import.
        /// </summary>
        private readonly IDiscardTicketNotifications discardedTickets;
        private readonly ILotRepository lotRepository;
        private readonly IProductRepository productRepository;
        private readonly IMapper<Address, AddressDTO> addressMapper;
        private readonly IMessageFactory messageFactory;
        private readonly ISalesOrderService salesOrderService;
        private readonly IDeliveryNoteService deliveryNoteService;
        private readonly IIncomingDeliveryNoteService incomingDeliveryNoteService;
        protected readonly ICountryNameConverter countryNameConverter;
        protected readonly IPurchaseInvoiceService purchaseInvoiceService;
        protected readonly IInvoiceService invoiceService;
        protected readonly IPurchaseOrderService purchaseOrderService;
        /// <summary>
        /// Turns the integration-service parameter DTOs into the create parameters that
        /// deliveryNoteService and salesOrderService expect.
        /// </summary>
        protected readonly ICreateDocumentParamsFactory paramsFactory;

        /// <summary>
        /// logger, validator, reader and settingsStore go to the base Importer; every other
        /// dependency is stored in a field for the import helpers below.
        /// </summary>
        protected DocumentImporter(ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            ICustomerRepository customerRepository,
            ITicketFactory ticketFactory,
            ISaleFormatRepository saleFormatRepository,
            IWarehouseRepository warehouseRepository,
            IObjectPersister<ServerSettings> settingsStore,
            IDiscardTicketNotifications discardedTickets,
            ILotRepository lotRepository,
            IProductRepository productRepository,
            ISalesOrderService salesOrderService,
            IMapper<Address, AddressDTO> addressMapper,
            IMessageFactory messageFactory,
            ICreateDocumentParamsFactory paramsFactory,
            IInvoiceService invoiceService,
            IDeliveryNoteService deliveryNoteService,
            IPurchaseOrderService purchaseOrderService,
            IIncomingDeliveryNoteService incomingDeliveryNoteService,
            IPurchaseInvoiceService purchaseInvoiceService,
            ICountryNameConverter countryNameConverter,
            ISupplierRepository supplierRepository)
            : base(logger, validator, reader, settingsStore)
        {
            this.customerRepository = customerRepository;
            this.ticketFactory = ticketFactory;
            this.saleFormatRepository = saleFormatRepository;
            this.warehouseRepository = warehouseRepository;
            this.discardedTickets = discardedTickets;
            this.lotRepository = lotRepository;
            this.productRepository = productRepository;
            this.salesOrderService = salesOrderService;
            this.addressMapper = addressMapper;
            this.messageFactory = messageFactory;
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
            this.deliveryNoteService = deliveryNoteService;
            this.purchaseOrderService = purchaseOrderService;
            this.incomingDeliveryNoteService = incomingDeliveryNoteService;
            this.purchaseInvoiceService = purchaseInvoiceService;
            this.countryNameConverter = countryNameConverter;
            this.supplierRepository = supplierRepository;
        }

        /// <summary>
        /// The factory takes its arguments in the order location, pos, user, business day, which
        /// differs from this wrapper's order.
        /// </summary>
        protected Ticket CreateTicket(PosBase pos, TicketLocation location, DateTime businessDay, User user)
        {
            return ticketFactory.CreateFor(location, pos, user, businessDay);
        }

        /// <summary>
        /// A serie counts as activated when any workplace has it in one of twelve regular or
        /// training slots. For workplaces with CanCreateDocumentsInWebAdmin, six web slots also
        /// count. A web slot on a workplace without that flag is ignored. For example, a name
        /// assigned only as WebSalesOrderSerie on such a workplace returns false.
        /// </summary>
        protected bool IsActivatedSerie(String serieName, GlobalData global)
        {
            var activeSeries = global.Workplaces
                .SelectMany(workplace => new[]
                 {
                     workplace.BasicInvoiceSerie,
                     workplace.StandardInvoiceSerie,
                     workplace.DeliveryNoteSerie,
                     workplace.SalesOrderSerie,
                     workplace.BasicRefundSerie,
                     workplace.StandardRefundSerie,
                     workplace.TrainingBasicInvoiceSerie,
                     workplace.TrainingStandardInvoiceSerie,
                     workplace.TrainingDeliveryNoteSerie,
                     workplace.TrainingSalesOrderSerie,
                     workplace.TrainingBasicRefundSerie,
                     workplace.TrainingStandardRefundSerie
                 });

            // Each Concat wraps the deferred query again; nothing is enumerated until the Contains
            // call at the end.
            global.Workplaces.Where(x => x.CanCreateDocumentsInWebAdmin).ToList().ForEach(workplace =>
            {
                activeSeries = activeSeries.Concat(new[]
                {
                    workplace.WebBasicInvoiceSerie,
                    workplace.WebStandardInvoiceSerie,
                    workplace.WebDeliveryNoteSerie,
                    workplace.WebBasicRefundSerie,
                    workplace.WebStandardRefundSerie,
                    workplace.WebSalesOrderSerie
                });
            });

            // The name comparison is exact, with the default string equality, so case and spacing
            // must match.
            return activeSeries.Select(x => x.Name).Contains(serieName);
        }

        /// <summary>
        /// Looks the serie up by name and requires its DocumentType to be one of expectedTypes.
        /// SingleOrDefault throws InvalidOperationException if two series share the name. An empty
        /// expectedTypes array rejects every serie.
        /// </summary>
        protected void AssertSerieExists(String serieName, GlobalData global, params DocumentType[] expectedTypes)
        {
            var serie = global.Series.SingleOrDefault(x => x.Name == serieName);

            if (serie == null)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SERIE_IS_NOT_FOUND, serieName));
            }

            if (!expectedTypes.Contains(serie.DocumentType))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SERIE_INVALID_TYPE, serieName));
            }
        }

        /// <summary>
        /// The activation check runs first, so a serie that is in use reports "in use" even when it
        /// is also missing or of the wrong type.
        /// </summary>
        protected void AssertSerieIsNotActivated(String serieName, GlobalData global, params DocumentType[] expectedTypes)
        {
            if (IsActivatedSerie(serieName, global))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SERIE_IS_IN_USE, serieName));
            }

            AssertSerieExists(serieName, global, expectedTypes);
        }

        /// <summary>
        /// A payment method that exists but has a DeletionDate is rejected with the same message as
        /// an unknown id.
        /// </summary>
        protected PaymentMethod GetPaymentMethod(int methodId, GlobalData global, string errorMessage)
        {
            var paymentMethod = global.PaymentMethods.SingleOrDefault(x => x.Id == methodId);
            if (paymentMethod == null || paymentMethod.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return paymentMethod;
        }

        /// <summary>
        /// VATs have no deletion date here; a VAT is usable when it exists and is Enabled, and both
        /// failures share the caller's message.
        /// </summary>
        protected Vat AssertValidVat(int vatId, GlobalData global, string errorMessage)
        {
            var vat = global.Vats.SingleOrDefault(x => x.Id == vatId);
            if (vat == null)
            {
                throw new ArgumentException(errorMessage);
            }
            if (!vat.Enabled)
            {
                throw new ArgumentException(errorMessage);
            }
            return vat;
        }

        /// <summary>
        /// Reads through the repository rather than GlobalData, so it checks the stored sale format
        /// at call time.
        /// </summary>
        protected SaleFormat AssertSaleFormatIsValid(int saleFormatId, string errorMessage)
        {
            var saleFormat = saleFormatRepository.FindById(saleFormatId);
            if (saleFormat == null)
            {
                throw new ArgumentException(errorMessage);
            }
            if (saleFormat.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }

            return saleFormat;
        }

        /// <summary>
        /// Used both for ticket removed-ingredient entries and for incoming delivery-note lines; a
        /// soft-deleted product fails like an unknown one.
        /// </summary>
        protected Product AssertProductIsValid(int productId, string errorMessage)
        {
            var product = productRepository.FindProductById(productId);
            if (product == null)
            {
                throw new ArgumentException(errorMessage);
            }
            if (product.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }

            return product;
        }

        /// <summary>
        /// Builds a RemovedIngredient from the product's base sale format (IsBase = 1). The query's
        /// three columns are passed to the RemovedIngredient constructor with the most parameters,
        /// in select order: product id, sale format id, sale format name. UniqueResult returns null
        /// when the product has no base sale format and throws when it has more than one.
        /// </summary>
        protected RemovedIngredient GetIngredient(int productId)
        {
            var constructor = typeof(RemovedIngredient).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select :productId ProductId, Id SaleFormatId, Name SaleFormatName 
from SaleFormat where ProductId = :productId and IsBase = 1")
                .SetParameter("productId", productId)  
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<RemovedIngredient>();
        }

        /// <summary>
        /// Sizes and colors are only checked for existence; there is no deletion-date test for
        /// either.
        /// </summary>
        protected Size GetSize(GlobalData global, int sizeId, string errorMessage)
        {
            var size = global.Sizes.SingleOrDefault(s => s.Id == sizeId);

            if (size == null)
            {
                throw new ArgumentException(errorMessage);
            }

            return size;
        }

        protected Color GetColor(GlobalData global, int colorId, string errorMessage)
        {
            var color = global.Colors.SingleOrDefault(c => c.Id == colorId);

            if (color == null)
            {
                throw new ArgumentException(errorMessage);
            }

            return color;
        }

        /// <summary>
        /// Looked up in GlobalData rather than the supplier repository, so a supplier must be in
        /// the snapshot to pass.
        /// </summary>
        protected Supplier AssertSupplierIsValid(int supplierId, GlobalData global, string errorMessage)
        {
            var supplier = global.Suppliers.SingleOrDefault(x => x.Id == supplierId);
            if (supplier == null)
            {
                throw new ArgumentException(errorMessage);
            }
            if (supplier.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return supplier;
        }

        protected Domain.Warehouse.Warehouse GetWarehouse(int warehouseId, GlobalData global, string errorMessage)
        {
            var warehouse = global.Warehouses.SingleOrDefault(x => x.Id == warehouseId);
            if (warehouse == null || warehouse.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return warehouse;
        }

        protected User GetUser(int userId, GlobalData global, string errorMessage)
        {
            // The query already skips deleted users, so a soft-deleted user reaches the null
            // branch.
            var user = global.Users.SingleOrDefault(x => x.Id == userId && x.DeletionDate == null);
            if (user == null || user.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return user;
        }

        /// <summary>
        /// Same filtering as GetUser: deleted price lists are excluded in the query itself.
        /// </summary>
        protected PriceList GetPriceList(int priceListId, GlobalData global, string errorMessage)
        {
            var priceList = global.PriceLists.SingleOrDefault(x => x.Id == priceListId && x.DeletionDate == null);

            if (priceList == null || priceList.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }

            return priceList;
        }

        protected PreparationType TryToGetPreparationType(int preparationTypeId, GlobalData global, string errorMessage)
        {
            var preparationType = global.PreparationTypes.SingleOrDefault(x => x.Id == preparationTypeId);
            if (preparationType == null || preparationType.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return preparationType;
        }

        protected PreparationOrder TryToGetPreparationOrder(int preparationOrderId, GlobalData global, string errorMessage)
        {
            var preparationOrder = global.PreparationOrders.SingleOrDefault(x => x.Id == preparationOrderId);
            if (preparationOrder == null || preparationOrder.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return preparationOrder;
        }

        protected SaleCenter TryToGetSaleCenter(int saleCenterId, GlobalData global, String errorMessage)
        {
            var saleCenter = global.SaleCenters.SingleOrDefault(x => x.Id == saleCenterId);
            if (saleCenter == null || saleCenter.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return saleCenter;
        }

        /// <summary>
        /// Repository-based customer lookup that rejects unknown and soft-deleted customers with
        /// one message.
        /// </summary>
        private Customer GetCustomer(int customerId, string errorMessage)
        {
            var customer = customerRepository.FindById(customerId);
            if (customer == null)
            {
                throw new ArgumentException(errorMessage);
            }

            if (customer.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }

            return customer;
        }

        protected PosBase GetPos(int posId, GlobalData global, string errorMessage)
        {
            var pos = global.PosList.SingleOrDefault(x => x.Id == posId);

            if (pos == null || pos.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }

            return pos;
        }

        /// <summary>
        /// Units of measurement are only checked for existence; no deletion date is consulted.
        /// </summary>
        protected UnitOfMeasurement GetUnitOfMeasurement(int unitId, GlobalData global, String errorMessage)
        {
            var unit = global.Units.SingleOrDefault(x => x.Id == unitId);

            if (unit == null)
            {
                throw new ArgumentException(errorMessage);
            }

            return unit;
        }

        protected Offer GetOffer(int offerId, GlobalData global, string errorMessage)
        {
            var offer = global.Offers.SingleOrDefault(x => x.Id == offerId);
            if (offer == null || offer.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }
            return offer;
        }

        /// <summary>
        /// Asks the repository for every product that lists ingredientId as an ingredient and
        /// requires parentId to be among them. For example, removing ingredient 7 from product 3
        /// passes only if 3 is one of 7's parents.
        /// </summary>
        private void AssertIsIngredient(int parentId, int ingredientId, String errorMessage)
        {
            var parentIds = productRepository.FindParentsByIngredient(ingredientId).Select(x => x.Id).ToArray();
            if (!parentIds.Contains(parentId))
            {
                throw new ArgumentException(errorMessage);
            }
        }

        /// <summary>
        /// Builds the SoldProduct for a ticket line's main product or an add-in. The precondition
        /// ties menuGroup to the type: a non-empty group is allowed only for MenuItem, and an empty
        /// one only for the other types. For example, Standard with "" passes, while MenuItem with
        /// "" fails. MenuHeader products get no lot, size or color, even when the model carries a
        /// lot.
        /// </summary>
        private SoldProduct GetSoldProduct(SoldProductType type, ProductInLineModel product, PriceList priceList, PreparationOptions preparationOptions, int lineIndex, 
                                           string documentReference, string menuGroup, Size size, Color color)
        {
            Check.Require((menuGroup.Length > 0 && type == SoldProductType.MenuItem) || (menuGroup.Length == 0 && type != SoldProductType.MenuItem), 
                          "Sólo los MenuItem pueden llevar un MenuGroup");

            // The lot check runs before the switch, so even a MenuHeader with a half-filled lot is
            // rejected.
            AssertIsValidLot(product, lineIndex, documentReference);
            var soldLot = product.LotId.IsPresent ? new SoldLot(product.LotId.Value, product.LotNumber.Value) : SoldLot.Null;

            SoldProduct soldProduct;
            switch (type)
            {
                case SoldProductType.Standard:
                    soldProduct = SoldProduct.Standard(product.SaleFormatId, product.SaleFormatName, product.SaleFormatRatio, product.ProductName, product.ProductPrice, 
                        product.VatId, product.VatRate, product.SurchargeRate, preparationOptions, priceList.Id, ProductPrintMode.Always, soldLot, size, color);
                    break;
                case SoldProductType.MenuHeader:
                    soldProduct = SoldProduct.MenuHeader(product.SaleFormatId, product.SaleFormatName, product.SaleFormatRatio, product.ProductName, product.ProductPrice,
                        product.VatId, product.VatRate, product.SurchargeRate, preparationOptions, priceList.Id, ProductPrintMode.Always);
                    break;
                case SoldProductType.MenuItem:
                    soldProduct = SoldProduct.MenuItem(product.SaleFormatId, product.SaleFormatName, product.SaleFormatRatio, product.ProductName, product.ProductPrice,
                        product.VatId, product.VatRate, product.SurchargeRate, preparationOptions, priceList.Id, ProductPrintMode.Always, menuGroup, soldLot, size, color);
                    break;
                default:
                    throw new ArgumentException("No es un SoldProductType válido", "type");
            }

            // An explicit cost price in the model replaces the one the factory produced; without
            // it, the factory's value stands.
            if (product.ProductCostPrice.HasValue)
            {
                soldProduct = soldProduct.ChangeCostPrice(x => product.ProductCostPrice.Value);
            }

            return soldProduct;
        }

        /// <summary>
        /// Lot id and lot number must come together. Exactly one of them present, such as an id
        /// with no number, is an error, while neither or both passes.
        /// </summary>
        private void AssertIsValidLot(ProductInLineModel product, int lineIndex, string documentReference)
        {
            if (product.LotId.IsPresent ^ product.LotNumber.IsPresent)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_LOT, lineIndex, product.SaleFormatName, documentReference));
            }
        }

        /// <summary>
        /// A delivery address in the model wins. Otherwise the ticket's customer address is used,
        /// which needs ticket.Customer to be set.
        /// </summary>
        private AddressDTO GetDeliveryAddress(Ticket ticket, XOptional<DeliveryAddressModel> deliveryAddress)
        {
            return addressMapper.Map(deliveryAddress.IsPresent ? 
                new Address(deliveryAddress.Value.Street, deliveryAddress.Value.City, deliveryAddress.Value.Region, deliveryAddress.Value.ZipCode) : 
                ticket.Customer.Address);
        }

        /// <summary>
        /// Name, tax id, address and surcharge flag come from the incoming model, but HidePrices is
        /// read from the stored supplier. The incoming delivery-note path validates the supplier
        /// before reaching this.
        /// </summary>
        protected SupplierDetails GetSupplierDetails(SupplierInDocumentModel supplier)
        {
            var savedSupplier = supplierRepository.FindById(supplier.Id);
            return new SupplierDetails(supplier.Id,
                                       supplier.FiscalName,
                                       supplier.Cif,
                                       new Address(supplier.Street, supplier.City, supplier.Region, supplier.ZipCode),
                                       supplier.ApplySurcharge,
                                       savedSupplier.HidePrices);
        }

        /// <summary>
        /// Absent pos or user becomes a null id and an empty name on the sender built by
        /// messageFactory.
        /// </summary>
        protected SenderDTO GetSender(Maybe<PosBase> pos, Maybe<User> user)
        {
            var sender = messageFactory.GetSender();
            sender.UserId = user.Convert(x => (int?)x.Id).GetValueOr(null);
            sender.UserName = user.Convert(x => x.Name).GetValueOr("");
            sender.PosId = pos.Convert(x => (int?)x.Id).GetValueOr(null);
            sender.PosName = pos.Convert(x => x.Name).GetValueOr("");
            return sender;
        }

        /// <summary>
        /// Builds a ticket from the model in a fixed order. Header data comes first, then the
        /// lines, then the ticket-level discounts, then payments and offers, then the optional net
        /// fix, and last the loyalty data. Discounts and offers must see the finished lines, and
        /// the net fix must see the discounts. Every id is validated on the way, and the first
        /// failure throws with the document reference in its message, before anything is saved. The
        /// ticket is saved and flushed at the end, so callers can pass ticket.Id to document
        /// services.
        /// </summary>
        protected Ticket SaveTicket(TicketModel xTicket, GlobalData global, decimal? fixNetTo)
        {
            // The date is checked first because xTicket.Date.Value is read unguarded further down.
            AssertTicketHasValidDate(xTicket);

            var user = GetUser(xTicket.User.Id, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_USER, xTicket.DocumentReference));
            var saleCenter = TryToGetSaleCenter(xTicket.SaleCenter.Id, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_SALE_CENTER, xTicket.SaleCenter.Id, xTicket.DocumentReference));
            var pos = GetPos(xTicket.Pos.Id, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_POS, xTicket.DocumentReference));
            var ticket = CreateTicket(pos, 
                                      new TicketLocation(xTicket.SaleCenter.Id, xTicket.SaleCenter.Name, xTicket.SaleCenter.Location, 
                                                         saleCenter.AskForTableCompanions, saleCenter.AskForFriendlyName, saleCenter.StartTakeOutOrderOnOpenTicket), 
                                      xTicket.BusinessDay, user);
            ticket.SetCreationDate(xTicket.Date.Value);
            if (xTicket.Guests.IsPresent)
            {
                // Guests present without a value passes null, clearing the table companions; the
                // sale center's minimum companion amount is passed along.
                ticket.SetTableCompanions(xTicket.Guests.HasValue ? (int?)xTicket.Guests.Value : (int?)null, Maybe<SoldProduct>.Empty, null, null, null, minTableCompanionAmount: saleCenter.MinTableCompanionAmount);
            }
            xTicket.GlobalId.IfPresent(globalId => ticket.SetGlobalIdFromIntegrationServices(globalId));

            xTicket.SuggestedTip.IfPresent(tip =>
            {
                // A zero percentage means no tip settings. Otherwise the percentage is divided by
                // 100, and a VatId of 0 selects Vat.Null instead of a lookup.
                if (tip.Percentage != 0)
                {
                    Vat vat = tip.VatId == 0 ? Vat.Null : AssertValidVat(tip.VatId, global, Localize.Text(Res.Msg.MSG_TICKET_TIP_WITH_INVALID_VAT, xTicket.DocumentReference));
                    ticket.SetTipSettings(new FixedTipSettings(tip.Percentage / 100, vat, tip.ApplyToVatIncluded ? TicketType.VatIncluded : TicketType.VatNotIncluded, tip.IgnoreTicketDiscounts));
                }
            });

            xTicket.ServiceCharge.IfPresent(serviceCharge =>
            {
                // A zero rate applies AppliedServiceCharge.Null and skips VAT validation entirely,
                // even if the VatId is unknown.
                Vat vat = serviceCharge.Rate == 0 ? Vat.Null : AssertValidVat(serviceCharge.VatId, global, Localize.Text(Res.Msg.MSG_TICKET_SERVICECHARGE_WITH_INVALID_VAT, xTicket.DocumentReference));
                AppliedServiceCharge appliedServiceCharge = serviceCharge.Rate == 0 ? AppliedServiceCharge.Null : new AppliedServiceCharge(serviceCharge.Rate, vat.Id, serviceCharge.VatRate, serviceCharge.SurchargeRate, serviceCharge.ApplyToVatIncluded ? TicketType.VatIncluded : TicketType.VatNotIncluded, serviceCharge.IgnoreTicketDiscounts);
                ticket.ApplyServiceCharge(appliedServiceCharge);
            });

            // The buyer customer is set before any line is added, with an empty price list and the
            // ticket's current price list.
            xTicket.Customer.IfPresent(c =>
            {
                var buyerCustomer = GetBuyerCustomer(c, xTicket.DocumentReference, customerRepository, countryNameConverter);
                ticket.SetBuyerCustomer(buyerCustomer, Maybe<PriceList>.Empty, ticket.PriceList, true, true);
            });

            // Each model line is validated and added in list order, and its own creation date,
            // discounts and offer are then applied to the TicketLine it produced.
            xTicket.Lines.ToList().ForEach( line =>
            {

                // Only validates the line's user; the resolved user is discarded and line.UserId
                // is what AddLine receives.
                GetUser(line.UserId, global, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_USER, line.Index, xTicket.DocumentReference));

                AssertValidVat(line.Main.VatId, global, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_VAT, line.Index, xTicket.DocumentReference));

                // A sale format id of 0 skips the sale format lookup; any other id must exist and
                // not be deleted.
                if (line.Main.SaleFormatId != 0)
                {
                    AssertSaleFormatIsValid(line.Main.SaleFormatId, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_PRODUCT, line.Index, xTicket.DocumentReference));
                }

                var menuGroup = line.Main.MenuGroup.IsPresent ? line.Main.MenuGroup.Value : "";
                // Without a line price list, the sale center's price list is used.
                var priceList = line.PriceListId.IsPresent ? GetPriceList(line.PriceListId.Value, global, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_PRICE_LIST, line.Index, xTicket.DocumentReference)) : saleCenter.PriceList;
                // Called on every line, so the ticket's price list follows whichever line was
                // processed last.
                ticket.SaleCenterPriceListHasChangedTo(priceList);

                var size = line.Main.SizeId.IsPresent ? GetSize(global, line.Main.SizeId.Value, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_SIZE, line.Index, xTicket.DocumentReference)) : Size.Null;
                var color = line.Main.ColorId.IsPresent ? GetColor(global, line.Main.ColorId.Value, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_COLOR, line.Index, xTicket.DocumentReference)) : Color.Null;

                // Size and color must both be set or both be absent, judged by ids above zero
                // after lookup. For example, size 4 with no color is rejected.
                if (size.Id > 0 ^ color.Id > 0)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_SIZE_AND_COLOR, line.Index, xTicket.DocumentReference));
                }

                var product = GetSoldProduct(line.Type, line.Main, priceList, GetPreparationOptions(line, line.Main, xTicket.DocumentReference, global), line.Index, xTicket.DocumentReference, menuGroup, size, color);

                // Add-ins inherit the line's type, price list and menu group but never a size or
                // color. ToArray forces their validation to run here, before the line is added.
                var addins = line.Addins.IsPresent ? line.Addins.Value.Select(x =>
                {
                    AssertValidVat(x.VatId, global, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_ADDIN_VAT, x.VatId, line.Index, xTicket.DocumentReference));
                    if (x.SaleFormatId != 0)
                    {
                        AssertSaleFormatIsValid(x.SaleFormatId, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_ADDIN, line.Index, xTicket.DocumentReference));
                    }
                    return GetSoldProduct(line.Type, x, priceList, GetPreparationOptions(line, x, xTicket.DocumentReference, global), line.Index, xTicket.DocumentReference, menuGroup, Size.Null, Color.Null);

                }).ToArray() : new SoldProduct[] { };

                TicketLine parentLine = null;
                // ParentIndex indexes ticket.Lines as they stand at this point, so a parent must
                // have been added by an earlier model line; ElementAt throws if the index is
                // beyond the current count.
                if (line.ParentIndex != null)
                {
                    parentLine = ticket.Lines.ElementAt(line.ParentIndex.Value);
                }

                // The stock warehouse is resolved from the ticket's pos and sale center, once for
                // every line.
                var warehouseId = warehouseRepository.FindByPosAndSaleCenter(pos.Id, ticket.SaleCenterId).Id;

                var notes = line.Notes.IsPresent ? line.Notes.Value.Trim() : String.Empty;

                // Each removed ingredient must be a valid product and an ingredient of the line's
                // main product. It is then resolved to that product's base sale format.
                var removedIngredients = line.RemovedIngredients.IsPresent ? line.RemovedIngredients.Value.Select(x =>
                {
                    var ingredient = AssertProductIsValid(x.ProductId, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_PRODUCT, line.Index, xTicket.DocumentReference));
                    AssertIsIngredient(line.Main.ProductId, ingredient.Id, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_PRODUCT_REMOVED_INGREDIENT, line.Index, xTicket.DocumentReference, line.Main.ProductName));
                    return GetIngredient(ingredient.Id);

                }).ToArray() : new RemovedIngredient[] { };

                // The TicketLine returned here is the target of every per-line setting that
                // follows.
                var lastLine = ticket.AddLine(line.UserId, warehouseId, product, addins, line.Quantity, parentLine, notes, compactLines: false, couponCode: "", removedIngredients: removedIngredients, seatNumber: null);
                line.GlobalId.IfPresent(globalId => lastLine.SetGlobalIdFromIntegrationServices(globalId));
                // A line without its own creation date takes the ticket date.
                ticket.SetCreationDate(lastLine, line.CreationDate.IsPresent ? line.CreationDate.Value : xTicket.Date.Value);
                ticket.SetCashDiscount(lastLine, line.CashDiscount, lastLine.UserId);
                ticket.SetDiscountRate(lastLine, line.DiscountRate, lastLine.UserId);
                if (line.OfferId != null)
                {
                    // The line's discount rate and cash discount are recorded as the offer's
                    // effect on this line.
                    ticket.ApplyOffer(new OfferApplication(new AppliedOffer(line.OfferId.Value, line.OfferCode)).AddAffectedLine(lastLine, line.DiscountRate, line.CashDiscount), false);
                }

            });

            // Ticket-level discounts are applied after all lines exist and are attributed to the
            // ticket's user.
            ticket.SetCashDiscount(xTicket.Discounts.CashDiscount, user.Id);
            ticket.SetDiscountRate(xTicket.Discounts.DiscountRate, user.Id);

            if (xTicket.Payments.Any())
            {
                // Each payment's pos is validated separately, and the payment is registered
                // against that pos's Master.
                ticket.AddPayments(pos, xTicket.Payments.Select(p =>
                {
                    var paymentMethod = GetPaymentMethod(p.MethodId, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_PAYMENT_METHOD, p.MethodId, xTicket.DocumentReference));

                    return new DocumentPayment(
                        GetPos(p.PosId, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_POS_PAYMENT, p.MethodId, xTicket.DocumentReference)).Master,
                        p.Date,
                        paymentMethod,
                        p.PaidAmount,
                        p.ChangeAmount,
                        p.TipAmount,
                        p.ExtraInformation.IsPresent ? p.ExtraInformation.Value : string.Empty,
                        p.CardTransaction.IsPresent ? new CardTransaction(p.CardTransaction.Value.TransactionId, p.CardTransaction.Value.XmlDetails, p.CardTransaction.Value.TransactionType) : null);
                }));
            }

            // Offers are looked up lazily inside the Select, so an unknown offer throws when
            // SetOffers enumerates them.
            if (xTicket.Offers.IsPresent)
            {
                ticket.SetOffers(xTicket.Offers.Value.Select(o => GetOffer(o.Id, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_OFFER, o.Id, xTicket.DocumentReference))));
            }

            // The net fix runs after discounts, payments and offers, so it corrects the final net
            // amount.
            if (fixNetTo != null)
            {
                FixTicketNet(ticket, fixNetTo.Value);
            }

            xTicket.LoyaltyProgram.IfPresent(lp =>
            {
                var rewards = GetRewards(lp);
                ticket.AddLoyaltyInfo(lp.MemberId, rewards, user.Id);
            });

            // Flushing writes the ticket before callers use ticket.Id, and before later queries in
            // the same session run.
            UnitOfWork.CurrentSession.Save(ticket);
            UnitOfWork.CurrentSession.Flush();

            return ticket;
        }

        /// <summary>
        /// Combines stored and incoming customer data. The customer must exist and not be deleted;
        /// the business name comes from the stored record and the fiscal fields and address come
        /// from the model. The model's country code is upper-cased, so "es" becomes "ES". Without a
        /// model code, the stored customer's code is used, and either way it must pass the
        /// converter's check.
        /// </summary>
        public static BuyerCustomer GetBuyerCustomer(CustomerInDocumentModel model, string documentReference,
                                                     ICustomerRepository repository,
                                                     ICountryNameConverter countryNameConverter)
        {
            var errorMessage = Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_CUSTOMER, documentReference);
            var customer = repository.FindById(model.Id);

            if (customer == null || customer.DeletionDate != null)
            {
                throw new ArgumentException(errorMessage);
            }

            var country = model.CountryCode.IsPresent ? model.CountryCode.Value.ToUpper() : customer.CountryCode;
            if (!countryNameConverter.IsValidCode(country))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_CUSTOMER_COUNTRY_CODE, country, documentReference));
            }
            return new BuyerCustomer(model.Id, model.Cif, model.FiscalName, customer.BusinessName, 0, model.ApplySurcharge, country, 
                                     new Address(model.Street, model.City, model.Region, model.ZipCode));
        }

        private static void AssertTicketHasValidDate(TicketModel xTicket)
        {
            if (!xTicket.Date.HasValue)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_TICKET_WITHOUT_DATE, xTicket.DocumentReference));
            }
        }

        /// <summary>
        /// Maps each loyalty reward by type. Cash discount and discount rate take the numeric
        /// Value, while named discount and offer take the Code. Any other type throws.
        /// </summary>
        private Reward[] GetRewards(LoyaltyInfoModel model)
        {
            return model.Rewards.Select(r =>
            {
                switch (r.Type)
                {
                    case RewardType.CashDiscount:
                        return Reward.CashDiscount(r.Id, r.Name, r.Value.Value);
                    case RewardType.DiscountRate:
                        return Reward.DiscountRate(r.Id, r.Name, r.Value.Value);
                    case RewardType.NamedDiscount:
                        return Reward.NamedDiscount(r.Id, r.Name, r.Code.Value);
                    case RewardType.Offer:
                        return Reward.Offer(r.Id, r.Name, r.Code.Value);
                    default:
                        throw new ArgumentException("No es un RewardType válido", "type");
                }
            }).ToArray();
        }

        /// <summary>
        /// The preparation type comes from the product entry, so add-ins can differ from the main
        /// product. The preparation order comes from the line and is shared by all its products.
        /// Each falls back to its Null object when absent.
        /// </summary>
        private PreparationOptions GetPreparationOptions(TicketLineModel line, ProductInLineModel product, string documentReference, GlobalData global)
        {
            var prepType = product.PreparationTypeId.HasValue ?
                TryToGetPreparationType(product.PreparationTypeId.Value, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_PREPARATION_TYPE, product.PreparationTypeId, line.Index, documentReference))
                : PreparationType.Null;

            var prepOrder = line.PreparationOrderId.HasValue ?
                TryToGetPreparationOrder(line.PreparationOrderId.Value, global, Localize.Text(Res.Msg.MSG_TICKET_WITH_INVALID_PREPARATION_ORDER, line.PreparationOrderId, line.Index, documentReference))
                : PreparationOrder.Null;

            return new PreparationOptions(prepType, prepOrder);
        }

        /// <summary>
        /// An absent option leaves the ticket unprepared. Always prepares every time. OnlyIfNew
        /// prepares only when the document did not replace an earlier import.
        /// </summary>
        public static void PrepareTicket(Ticket ticket, XOptional<DocumentModelAutoPrepare> autoPrepare, Boolean isReimport)
        {
            autoPrepare.IfPresent(prepare =>
            {
                if (prepare == DocumentModelAutoPrepare.Always || 
                    (prepare == DocumentModelAutoPrepare.OnlyIfNew && !isReimport))
                {
                    Ticket.Prepare(ticket.OpenerPos, ticket.OpenerUser, ticket);
                }
            });
        }

        /// <summary>
        /// Fixes a ticket net amount with a given total.
        /// </summary>
        public static void FixTicketNet(Ticket ticket, decimal total)
        {
            // A net that already matches returns without touching the ticket.
            if (ticket.Amount.Net == total)
            {
                return;
            }

            // With a 100 percent discount the ticket cannot be adjusted, so the import fails
            // instead.
            if (ticket.DiscountPercentage == 100)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg
                    .MSG_CANNOT_FIX_TICKET_NET_BECAUSE_TICKET_HAS_A_100_PERCENTAGE_DISCOUNT));
            }

            ticket.FixNet(total);
        }

        /// <summary>
        /// Produces per-VAT corrections that make the calculated amount match the totals sent with
        /// the document. The sorted VAT rates of both sides must match exactly, counting repeats.
        /// For example, ours [10, 21] and theirs [21, 10] pass, but theirs [10, 21, 21] fails. Each
        /// delta is incoming minus calculated, so an incoming net of 100.02 against a calculated
        /// gross of 100.00 gives a gross delta of 0.02. Deltas with a zero Net are dropped.
        /// </summary>
        protected TaxDelta[] GetDeltas(SerialNumber documentNumber, AbstractAmount calculatedAmount, DocumentTotalsModel incomingTotal, bool applySurcharge, GlobalData data)
        {
            var ourTaxes = calculatedAmount.NonZeroTaxes.Select(x => x.VatRate).OrderBy(x => x);
            var theirTaxes = incomingTotal.Taxes.Select(x => x.VatRate).OrderBy(x => x);

            if (!ourTaxes.SequenceEqual(theirTaxes))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_IMPORT_TOTALS_WITH_DIFFERENT_VAT_RATES, documentNumber.ToString()));
            }

            return incomingTotal.Taxes.Select(tax =>
            {
                // The VAT is matched by both rate and surcharge rate and must be enabled.
                var vat = data.Vats.FirstOrDefault(x => x.VatRate == tax.VatRate && x.SurchargeRate == tax.SurchargeRate);

                if (vat == null || !vat.Enabled)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_VAT_INVALID_IN_TOTALS, tax.VatRate, tax.SurchargeRate, documentNumber.ToString()));
                }

                // The rate-sequence check above guarantees a calculated tax with this rate exists.
                var calculatedTax = calculatedAmount.NonZeroTaxes.First(x => x.VatRate == tax.VatRate);

                var surcharge = tax.SurchargeAmount - calculatedTax.Surcharge;

                // A surcharge difference is only accepted for documents that apply surcharge.
                if (surcharge != 0 && !applySurcharge)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_SURCHARGE_INVALID_IN_TOTALS, tax.VatRate, tax.SurchargeRate, documentNumber.ToString()));
                }

                return new TaxDelta(vat.Id, vat.VatRate, vat.SurchargeRate,
                    gross: tax.NetAmount - calculatedTax.Gross,
                    tax: tax.VatAmount - calculatedTax.Tax,
                    surcharge: surcharge);

            }).Where(x => x.Net != 0).ToArray();
        }

        /// <summary>
        /// Imports an outgoing delivery note, with rules that depend on the existing note with the
        /// same serie and number. Statuses are compared lower-cased and must be pending, cancelled
        /// or invoiced, and an activated serie accepts only cancelled. An existing frozen note is
        /// returned unchanged, and an existing note imported as cancelled is frozen at its original
        /// creation date. Any other existing note is deleted and rebuilt, which makes this a
        /// re-import.
        /// </summary>
        protected DeliveryNote SaveDeliveryNote(DeliveryNoteModel item, GlobalData global)
        {
            logger.DebugFormat("Importando albarán {0}/{1}", item.Serie, item.Number);

            AssertSerieExists(item.Serie, global, DocumentType.DeliveryNote.AsArray());

            if (IsActivatedSerie(item.Serie, global) && item.Status.ToLower() != "cancelled")
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_INVALID_STATUS_TO_IMPORT_ACTIVATED_DELIVERY_NOTE, item.Serie, item.Number));
            }

            if (!item.Status.ToLower().IsIn("pending", "cancelled", "invoiced"))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_INVALID_STATUS_TO_IMPORT, item.Serie, item.Number));
            }

            var existingNote = GetExistingDeliveryNote(item.Serie, item.Number);
            if (existingNote != null && existingNote.IsFrozen)
            {
                logger.InfoFormat("Descartada importación de albarán {0}/{1} porque ya ha sido completado en Ágora", item.Serie, item.Number);
                return existingNote;
            }

            if (existingNote != null && item.Status.ToLower() == "cancelled")
            {
                existingNote.Freeze(existingNote.CreationDate);
                return existingNote;
            }

            if (existingNote != null)
            {
                DeleteDeliveryNote(existingNote);
            }

            // Delivery notes linked to a sales order are rejected.
            if (item.Ticket.RelatedSalesOrder.IsPresent)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_WITH_RELATED_SALES_ORDER_NOT_SUPPORTED));
            }

            var isReimport = existingNote != null;
            DeliveryNote note = GetDeliveryNote(item, global, isReimport);
            // Preparation and processing come after the note exists, and isReimport decides
            // whether OnlyIfNew still prepares.
            PrepareTicket(note.Ticket, item.AutoPrepare, isReimport);
            ProcessNoteIfNeeded(note, item);

            return note;
        }

        private void ProcessNoteIfNeeded(DeliveryNote note, DeliveryNoteModel item)
        {
            // ProcessedDate must be both present and non-null to process the note.
            if (item.ProcessedDate.IsPresent && item.ProcessedDate.HasValue)
            {
                note.Process(item.ProcessedDate.Value);
            }
        }

        /// <summary>
        /// Removes the note together with its ticket and records the ticket as discarded for the
        /// note's workplace. The flush writes the deletions before a replacement with the same
        /// serial number is built.
        /// </summary>
        private void DeleteDeliveryNote(DeliveryNote note)
        {
            UnitOfWork.CurrentSession.Delete(note);
            UnitOfWork.CurrentSession.Delete(note.Ticket);
            note.Deleted();
            discardedTickets.Add(note.Pos.Workplace.Id, note.TicketGlobalId);
            UnitOfWork.CurrentSession.Flush();
        }

        private DeliveryNote GetExistingDeliveryNote(string serie, int number)
        {
            // DistinctRootEntity collapses repeated rows of the same note; SingleOrDefault still
            // throws if two distinct notes share the serial number.
            return UnitOfWork.CurrentSession.QueryOver<DeliveryNote>()
                                            .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
                                            .TransformUsing(Transformers.DistinctRootEntity)
                                            .List()
                                            .SingleOrDefault();
        }

        /// <summary>
        /// Validates pos and user, builds the ticket without a net fix, and passes its id to the
        /// delivery-note service. A cancelled note must carry a zero payment balance, and it is
        /// created with InvoiceCanBeEmitted false.
        /// </summary>
        private DeliveryNote GetDeliveryNote(DeliveryNoteModel item, GlobalData global, bool isReimport)
        {
            AssertTicketHasValidDate(item.Ticket);

            var pos = GetPos(item.Pos.Id, global, Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_WITH_INVALID_POS, item.Pos.Id, item.Serie, item.Number));
            var user = GetUser(item.User.Id, global, Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_WITH_INVALID_USER, item.User.Id, item.Serie, item.Number));

            var ticket = SaveTicket(item.Ticket, global, null);

            if (item.Status.ToLower() == "cancelled" && ticket.Payments.Amount != 0)
            {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_A_DELIVERY_NOTE_WITH_BALANCE_OTHER_THAN_ZERO));
            }

            // A related note reference must resolve to an existing delivery note; it is queried
            // once to check and once more to read its id.
            item.RelatedDeliveryNote.IfPresent(x => EnsureExists(item, item.RelatedDeliveryNote.Value));
            var relatedNote = item.RelatedDeliveryNote.IsPresent ? GetNote(item.RelatedDeliveryNote.Value) : null;

            var createParams = paramsFactory.DeliveryNoteParamsFromIntegrationServices(
                new DeliveryNoteParamsFromIntegrationServicesDTO
                {
                    DeliveryAddress = GetDeliveryAddress(ticket, item.DeliveryAddress),
                    InvoiceCanBeEmitted = item.Status.ToLower() != "cancelled",
                    CreationDate = item.Ticket.Date.Value,
                    BusinessDay = item.Ticket.BusinessDay,
                    Reason = item.Notes.IsPresent ? item.Notes.Value : string.Empty,
                    RelatedNoteId = relatedNote == null ? (int?)null : relatedNote.Id,
                    SerialNumber = new SerialNumberDTO { SerieName = item.Serie, Number = item.Number },
                    ShouldPrint = ShouldPrint(item.AutoPrint, isReimport),
                    CustomerDocumentNumber = item.CustomerDocumentNumber.IsPresent ? item.CustomerDocumentNumber.Value : string.Empty
                }, pos.Id, user.Id);
            
            // The flush after creation writes the new note before the caller prepares or processes
            // it.
            var note = deliveryNoteService.Create(GetSender(pos, user), ticket.Id, createParams);

            UnitOfWork.CurrentSession.Flush();

            return note;
        }

        private void EnsureExists(DeliveryNoteModel note, RelatedDeliveryNoteModel relatedNote)
        {
            if (!ExistsNote(relatedNote))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_RELATED_NOTE_NOT_FOUND, note.Serie, note.Number, relatedNote.Serie, relatedNote.Number));
            }
        }

        private Boolean ExistsNote(RelatedDeliveryNoteModel model)
        {
            return GetNote(model) != null;
        }

        private DeliveryNote GetNote(RelatedDeliveryNoteModel model)
        {
            // Same serial-number lookup as GetExistingDeliveryNote, written with Criteria property
            // paths and a lookup reference model.
            return UnitOfWork.CurrentSession.CreateCriteria<DeliveryNote>()
                .Add(Restrictions.Eq("SerialNumber.SerieName", model.Serie))
                .Add(Restrictions.Eq("SerialNumber.Number", model.Number))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<DeliveryNote>()
                .SingleOrDefault();
        }

        /// <summary>
        /// Imports a supplier's incoming delivery note. It checks the stock module and the serie
        /// type, then collects the purchase orders its lines reference. Those orders must all share
        /// the note's warehouse and supplier before the note is saved.
        /// </summary>
        protected IncomingDeliveryNote SaveIncomingDeliveryNote(IncomingDeliveryNoteModel model, GlobalData global)
        {
            logger.DebugFormat("Importando albarán de entrada {0}/{1}", model.Serie, model.Number);

            AssertStockModuleIsEnabled();
            AssertSerieExists(model.Serie, global, DocumentType.IncomingDeliveryNote.AsArray());

            var orders = GetPurchaseOrdersFromLineReferences(model);
            AssertWarehousesAreEqual(model, orders);
            AssertSuppliersAreEqual(model, orders);

            return SaveIncomingDeliveryNote(model, orders, global);
        }

        private void AssertWarehousesAreEqual(IncomingDeliveryNoteModel model, PurchaseOrder[] orders)
        {
            // All purchase orders must have the same warehouse as this delivery note.
            if (orders.Any(o => o.Warehouse.Id != model.Warehouse.Id))
            {
                // Lists only the offending orders as "serie-number", for example "PO-12, PO-15",
                // for the error message.
                var purchaseOrders = string.Join(", ", orders.Where(o => o.Warehouse.Id != model.Warehouse.Id).Select(o => "{0}-{1}".F(o.SerialNumber.SerieName, o.SerialNumber.Number)).ToArray());
               throw new ArgumentException(Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_INCOMING_DELIVERY_NOTE_PURCHASE_ORDER_WITH_DIFFERENT_WAREHOUSE, purchaseOrders, model.Serie, model.Number, model.Warehouse.Name));
            }
        }

        private void AssertSuppliersAreEqual(IncomingDeliveryNoteModel model, PurchaseOrder[] orders)
        {
            // All purchase orders must have the same supplier as this delivery note.
            if (orders.Any(o => o.Supplier.Id != model.Supplier.Id))
            {
                // Same reporting as the warehouse check, naming the orders whose supplier differs
                // from the note's.
                var purchaseOrders = string.Join(", ", orders.Where(o => o.Supplier.Id != model.Supplier.Id).Select(o => "{0}-{1}".F(o.SerialNumber.SerieName, o.SerialNumber.Number)).ToArray());
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_INCOMING_DELIVERY_NOTE_PURCHASE_ORDER_WITH_DIFFERENT_SUPPLIER, purchaseOrders, model.Serie, model.Number, model.Supplier.FiscalName));
            }
        }

        /// <summary>
        /// An existing note that is already invoiced is kept. Any other existing note is deleted
        /// and the new one built in its place. Totals sent with the model become tax adjustments
        /// before the note is handed to the service. The sender carries no pos and uses the first
        /// admin user in GlobalData.
        /// </summary>
        private IncomingDeliveryNote SaveIncomingDeliveryNote(IncomingDeliveryNoteModel model, PurchaseOrder[] orders, GlobalData global)
        {
            AssertSupplierIsValid(model.Supplier.Id, global, Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_WITH_INVALID_SUPPLIER, model.Supplier.Id, model.Serie, model.Number));

            var note = GetExistingIncomingDeliveryNote(model.Serie, model.Number);

            if (note != null && note.Status.IsIn(IncomingDeliveryNoteStatus.Invoiced))
            {
                logger.InfoFormat("Descartada importación de albarán de entrada {0}/{1} porque ya ha sido facturado en Ágora", model.Serie, model.Number);
                return note;
            }

            if (note != null)
            {
                DeleteIncomingDeliveryNote(note);
            }

            note = CreateIncomingDeliveryNote(model, orders, global);
            model.Totals.IfPresent(totals => note.SetTaxAdjustment(GetDeltas(note.SerialNumber, note.Amount, totals, note.Supplier.ApplySurcharge, global)));

            incomingDeliveryNoteService.Add(GetSender(Maybe<PosBase>.Empty, global.Users.FirstOrDefault(x => x.Profile.IsAdmin)), note, false);

            // An absent Confirmed flag or true confirms the note; present but false, or present
            // without a value, leaves it unconfirmed.
            if (!model.Confirmed.IsPresent || (model.Confirmed.HasValue && model.Confirmed.Value))
            {
                note.Confirm();
            }

            // As with outgoing notes, processing needs ProcessedDate present and non-null.
            if (model.ProcessedDate.IsPresent && model.ProcessedDate.HasValue)
            {
                note.Process(model.ProcessedDate.Value);
            }

            return note;
        }

        /// <summary>
        /// Builds the note and its lines without saving. For each line, the VAT, unit, size/color
        /// pairing, product and lot are checked in turn, and the line is linked to the purchase
        /// order line it delivers, if any. Unlike tickets, size and color are paired by presence of
        /// their ids before lookup.
        /// </summary>
        private IncomingDeliveryNote CreateIncomingDeliveryNote(IncomingDeliveryNoteModel model, PurchaseOrder[] orders, GlobalData global)
        {
            var warehouse = GetWarehouse(model.Warehouse.Id, global, Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_WITH_INVALID_WAREHOUSE, model.Warehouse.Id, model.Serie, model.Number));
            var documentReference = model.SupplierDocumentNumber.IsPresent && model.SupplierDocumentNumber.HasValue ? model.SupplierDocumentNumber.Value : "";
            var note = new IncomingDeliveryNote(new SerialNumber(model.Serie, model.Number), model.Date, GetSupplierDetails(model.Supplier), warehouse, documentReference);

            model.Lines.Each(line =>
            {
                AssertValidVat(line.Product.VatId, global, Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_LINE_WITH_INVALID_VAT, line.Index, note.SerialNumber.ToString()));
                var unit = GetUnitOfMeasurement(line.Product.PurchaseUnitId, global, Localize.Text(Res.Msg.MSG_PURCHASE_ORDER_LINE_WITH_INVALID_UNIT, line.Index, note.SerialNumber.ToString()));
                var supplierReference = line.Product.ProductSupplierReference.IsPresent && line.Product.ProductSupplierReference.HasValue ? line.Product.ProductSupplierReference.Value : "";

                if (line.Product.SizeId.IsPresent ^ line.Product.ColorId.IsPresent)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_LINE_WITH_INVALID_SIZE_AND_COLOR, line.Index, note.SerialNumber.ToString()));
                }

                var size = line.Product.SizeId.IsPresent ? GetSize(global, line.Product.SizeId.Value, Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_LINE_WITH_INVALID_SIZE, line.Index, note.SerialNumber.ToString())) : Size.Null;
                var color = line.Product.ColorId.IsPresent ? GetColor(global, line.Product.ColorId.Value, Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_LINE_WITH_INVALID_COLOR, line.Index, note.SerialNumber.ToString())) : Color.Null;
                var product = new PurchasedProduct(line.Product.ProductId, line.Product.ProductName, line.Product.VatId, line.Product.VatRate, line.Product.SurchargeRate, unit, supplierReference, size, color);

                var notes = "";
                line.Notes.IfPresent(n => notes = n);

                var productFound = AssertProductIsValid(line.Product.ProductId, Localize.Text(Res.Msg.MSG_TICKET_LINE_WITH_INVALID_PRODUCT, line.Index, note.SerialNumber.ToString()));

                // A lot number finds or creates the product's lot; without one the line gets
                // PurchasedLot.Null.
                var lot = line.LotNumber.IsPresent && line.LotNumber.HasValue ? lotRepository.GetOrCreate(line.LotNumber.Value, productFound) : Lot.Null;

                note.AddLine(product, line.Quantity, line.Price, line.CashDiscount, line.DiscountRate, false, GetPurchaseOrderLineId(model, orders, line.DeliveredOrder), notes, !Equals(lot, Lot.Null) ? new PurchasedLot(lot.Id, lot.Number) : PurchasedLot.Null);
            });

            // Note text and header discounts are applied only when present, leaving the
            // constructor defaults otherwise.
            model.Notes.IfPresent(notes => note.Notes = notes);
            model.Discounts.IfPresent(discounts =>
            {
                note.CashDiscount = discounts.CashDiscount;
                note.DiscountRate = discounts.DiscountRate;
            });


            return note;
        }

        /// <summary>
        /// Returns the id of the purchase order line a delivery-note line fulfils, or null when
        /// there is no reference. LineIndex is zero-based within the order's lines. For an order
        /// with 3 lines, 2 is accepted and 3 is rejected.
        /// </summary>
        private int? GetPurchaseOrderLineId(IncomingDeliveryNoteModel model, PurchaseOrder[] orders, XOptional<PurchaseOrderLineReferenceModel> reference)
        {
            if (!reference.IsPresent || !reference.HasValue)
            {
                return null;
            }
            // The order is searched only among those collected from the line references, by serie
            // and number.
            var order = orders.SingleOrDefault(x => x.SerialNumber.SerieName == reference.Value.Serie && x.SerialNumber.Number == reference.Value.Number);

            if (order == null)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_LINE_WITH_INVALID_PURCHASE_ORDER_NUMBER, model.Serie, model.Number, order.SerialNumber.SerieName, order.SerialNumber.Number));
            }

            if (reference.Value.LineIndex < 0 || reference.Value.LineIndex > order.Lines.Count() - 1)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_LINE_WITH_INVALID_PURCHASE_ORDER_LINE_INDEX, model.Serie, model.Number, order.SerialNumber.SerieName, order.SerialNumber.Number, reference.Value.LineIndex));
            }

            return order.Lines.ToArray()[reference.Value.LineIndex].Id;
        }

        private IncomingDeliveryNote GetExistingIncomingDeliveryNote(string serie, int number)
        {
            return UnitOfWork.CurrentSession.QueryOver<IncomingDeliveryNote>()
                                            .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
                                            .TransformUsing(Transformers.DistinctRootEntity)
                                            .List()
                                            .SingleOrDefault();
        }

        private PurchaseOrder[] GetPurchaseOrdersFromLineReferences(IncomingDeliveryNoteModel model)
        {
            return model.Lines.Where(l => l.DeliveredOrder.IsPresent && l.DeliveredOrder.HasValue)
             .Select((line, index) =>
             {
                 var reference = line.DeliveredOrder.Value;
                 var order = GetPurchaseOrder(reference.Serie, reference.Number);

                 if (order == null)
                 {
                     throw new ArgumentException(Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_INCOMING_DELIVERY_NOTE_PURCHASE_ORDER_LINE, index, model.Serie, model.Number, reference.Serie, reference.Number));
                 }

                 return order;
             })
             .Distinct()
             .ToArray();
        }

        private PurchaseOrder GetPurchaseOrder(string serieName, int serieNumber)
        {
            return UnitOfWork.CurrentSession.QueryOver<PurchaseOrder>()
                                            .Where(x => x.SerialNumber.SerieName == serieName && x.SerialNumber.Number == serieNumber)
                                            .TransformUsing(Transformers.DistinctRootEntity)
                                            .List()
                                            .SingleOrDefault();
        }

        /// <summary>
        /// Incoming notes are deleted without recording any discarded ticket; the flush writes the
        /// deletion before the replacement is created.
        /// </summary>
        private void DeleteIncomingDeliveryNote(IncomingDeliveryNote note)
        {
            note.Deleted();
            UnitOfWork.CurrentSession.Delete(note);
            UnitOfWork.CurrentSession.Flush();
        }


        /// <summary>
        /// Imports a sales order. Statuses pending, cancelled, served and invoiced are accepted,
        /// lower-cased, and an activated serie accepts only cancelled. An existing order is kept
        /// when frozen or when its delivery has moved past New, and is otherwise deleted and
        /// rebuilt. Prepare, cancel and process then run in that order, only when the service
        /// produced an order.
        /// </summary>
        protected Maybe<SalesOrder> SaveSalesOrder(SalesOrderModel item, GlobalData global, XOptional<DocumentModelAutoPrint> autoPrint, decimal? fixNetTo)
        {
            logger.DebugFormat("Importando pedido {0}/{1}", item.Serie, item.Number);

            AssertSerieExists(item.Serie, global, DocumentType.SalesOrder.AsArray());

            if (IsActivatedSerie(item.Serie, global) && item.Status.ToLower() != "cancelled")
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_INVALID_STATUS_TO_IMPORT_ACTIVATED_SALES_ORDER, item.Serie, item.Number));
            }

            if (!item.Status.ToLower().IsIn("pending", "cancelled", "served", "invoiced"))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_INVALID_STATUS_TO_IMPORT, item.Serie, item.Number));
            }

            var existingOrder = GetExistingSalesOrder(item.Serie, item.Number);
            if (existingOrder != null && existingOrder.IsFrozen)
            {
                logger.InfoFormat("Descartada importación de pedido {0}/{1} porque ya ha sido completado en Ágora", item.Serie, item.Number);
                return existingOrder;
            }

            if (existingOrder != null && existingOrder.DeliveryStatus != DeliveryStatus.New)
            {
                logger.InfoFormat("Descartada importación de pedido {0}/{1} porque ya se encontraba en estado {2}", item.Serie, item.Number, existingOrder.DeliveryStatus.GetDescription());
                return existingOrder;
            }

            if (existingOrder != null)
            {
                DeleteSalesOrder(existingOrder);
            }

            bool isReimport = existingOrder != null;
            var order = GetSalesOrder(item, global, autoPrint, isReimport, fixNetTo);
            order.Apply(o =>
            {
                PrepareTicket(o.Ticket, ShouldAutoPrepare(item), isReimport);
                CancelOrderIfNeeded(o, item);
                ProcessOrderIfNeeded(o, item);
            });

            return order;
        }

        private void ProcessOrderIfNeeded(SalesOrder order, SalesOrderModel item)
        {
            if (item.ProcessedDate.IsPresent && item.ProcessedDate.HasValue)
            {
                order.Process(item.ProcessedDate.Value);
            }
        }

        /// <summary>
        /// Statuses other than cancelled leave the order alone. A cancelled order is cancelled
        /// through the service, dated with the order date and the ticket's business day. A failure
        /// throws with the service's error text in the message. Both successful paths return true.
        /// </summary>
        private bool CancelOrderIfNeeded(SalesOrder order, SalesOrderModel item)
        {
            if (item.Status.ToLower() != "cancelled")
            {
                return true;
            }

            String error;

            if (!salesOrderService.Cancel(GetSender(order.Pos, order.User), order.Id, CancelSalesOrderParams.FromIntegrationServices(order.Pos, item.Ticket.BusinessDay, order.Date), out error))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_CANNOT_UNNASIGN_DELIVERY_PERSON, item.Serie, item.Number, error));
            }
            UnitOfWork.CurrentSession.Flush();
            return true;
        }

        /// <summary>
        /// Removes the order and its ticket, marks the order deleted and records the ticket's
        /// global id as discarded for its workplace, flushing before the replacement is created.
        /// </summary>
        private void DeleteSalesOrder(SalesOrder salesOrder)
        {
            UnitOfWork.CurrentSession.Delete(salesOrder);
            UnitOfWork.CurrentSession.Delete(salesOrder.Ticket);
            salesOrder.Deleted();
            discardedTickets.Add(salesOrder.Pos.Workplace.Id, salesOrder.Ticket.GlobalId);
            UnitOfWork.CurrentSession.Flush();
        }

        private SalesOrder GetExistingSalesOrder(string serie, int number)
        {
            return UnitOfWork.CurrentSession.QueryOver<SalesOrder>()
                                            .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
                                            .TransformUsing(Transformers.DistinctRootEntity)
                                            .List()
                                            .SingleOrDefault();
        }

        /// <summary>
        /// Validates pos and user, builds the ticket with the optional net fix, and creates the
        /// order through the service. A missing type defaults to Table. Take-out types require a
        /// delivery date, and a Delivery order requires a street in the resolved delivery address.
        /// No prepayment or payments are passed, so the payments are the ones already on the
        /// ticket.
        /// </summary>
        private Maybe<SalesOrder> GetSalesOrder(SalesOrderModel item, GlobalData global, XOptional<DocumentModelAutoPrint> autoPrint, Boolean isReimport, decimal? fixNetTo)
        {
            AssertTicketHasValidDate(item.Ticket);

            var pos = GetPos(item.Pos.Id, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_POS, item.Pos.Id, item.Serie, item.Number));
            var user = GetUser(item.User.Id, global, Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_USER, item.User.Id, item.Serie, item.Number));

            var ticket = SaveTicket(item.Ticket, global, fixNetTo);

            var type = item.Type.IsPresent ? item.Type.Value : SalesOrderType.Table;
            var deliveryAddress = GetDeliveryAddress(ticket, item.DeliveryAddress);
            DateTime? deliveryDate = item.DeliveryDate == null ? (DateTime?)null : item.DeliveryDate.Value;

            if (type.IsTakeOut() && !deliveryDate.HasValue)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_DELIVERY_DATE, item.Serie, item.Number, type.GetDescription()));
            }

            if (type == SalesOrderType.Delivery && String.IsNullOrEmpty(deliveryAddress.Street))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_WITH_INVALID_DELIVERY_ADDRESS, item.Serie, item.Number, type.GetDescription()));
            }

            var createParams = paramsFactory.SalesOrderParamsFromIntegrationServices(
                new SalesOrderParamsFromIntegrationServicesDTO
                {
                    DeliveryAddress = deliveryAddress,
                    ShouldPrint = ShouldPrint(autoPrint, isReimport),
                    Type = type,
                    DeliveryDate = item.DeliveryDate == null ? (DateTime?)null : item.DeliveryDate.Value,
                    Notes = item.Notes.IsPresent ? item.Notes.Value : string.Empty,
                    PrepayAmount = 0,
                    Payments = new PaymentDTO[0],
                    SchedulePreparation = ShouldSchedulePreparation(item, pos.Workplace),
                    SerialNumber = new SerialNumberDTO { Number = item.Number, SerieName = item.Serie },
                    CreationDate = item.Ticket.Date.Value,
                    BusinessDay = item.Ticket.BusinessDay,
                    CustomerDocumentNumber = item.CustomerDocumentNumber.IsPresent ? item.CustomerDocumentNumber.Value : string.Empty
                },
                pos.Id, user.Id);

            var order = salesOrderService.Create(GetSender(pos, user), ticket.Id, createParams);

            // Writes the created order before the caller prepares, cancels or processes it.
            UnitOfWork.CurrentSession.Flush();

            return order;
        }

        /// <summary>
        /// Printing needs the option to be present. Always prints every time; OnlyIfNew prints only
        /// when no earlier import of the same document was replaced.
        /// </summary>
        /// <summary>
        /// A sales order whose preparation is scheduled is not prepared on import; the schedule does it later.
        /// </summary>
        private static XOptional<DocumentModelAutoPrepare> ShouldAutoPrepare(SalesOrderModel item)
        {
            // A null workplace makes ShouldSchedulePreparation ignore the workplace flag, so the
            // requested schedule alone suppresses auto-prepare, even where the workplace does not
            // enable scheduling.
            return ShouldSchedulePreparation(item, null) ? XOptional<DocumentModelAutoPrepare>.NotFound("AutoPrepare") : item.AutoPrepare;
        }

        private static bool ShouldSchedulePreparation(SalesOrderModel item, Workplace workplace)
        {
            // Needs the model's flag present and true. A workplace that is given must also have
            // EnableSchedulePreparation.
            return item.ScheduledPreparation.IsPresent && item.ScheduledPreparation.Value && (workplace == null || workplace.EnableSchedulePreparation);
        }

        /// <summary>
        /// Writes pending changes and empties the session, so a long import does not keep every document loaded.
        /// </summary>
        protected void FlushAndEvictAllDocuments()
        {
            // Flush must precede Clear, because clearing the session discards any changes not yet
            // written.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Clear();
        }

        private static bool ShouldPrint(XOptional<DocumentModelAutoPrint> autoPrint, Boolean isReimport)
        {
            // For example, OnlyIfNew on a re-import gives false, and an absent option never
            // prints.
            return autoPrint.IsPresent && (autoPrint.Value == DocumentModelAutoPrint.Always || (autoPrint.Value == DocumentModelAutoPrint.OnlyIfNew && !isReimport));
        }
    }
}
