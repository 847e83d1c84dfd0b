/*
 * Gathers what is needed to turn one or more sales orders into a delivery note: the orders, the
 * quantities delivered per order, the terminal, user, business day, price list and series origin.
 * The constructor fixes this data. The persistence delegates and the cost price provider are
 * attached afterwards through chained setters that each return the same instance.
 * BuildCreateDeliveryNoteParams hands those collaborators on to a CreateDeliveryNoteParams, so the
 * setters must run before it. Address, customer and location are all read from the first order.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Ordering
{
    public class CreateDeliveryNoteFromSalesOrderParams
    {
        private readonly SalesOrder[] salesOrders;
        private readonly SaleOrderDeliveredQuantity[] deliveredQuantities;
        private readonly InternalOrderServeMode serveMode;
        private readonly PosBase pos;
        private readonly User user;
        private readonly DateTime businessDay;
        private readonly PriceList customerPriceList;
        private readonly SerieOrigin seriesOrigin;

        /// <summary>
        /// These fields are not readonly because the chained setters below fill them after
        /// construction; each stays null until its setter runs.
        /// </summary>
        private Action<DeliveryNote> saveDeliveryNote;
        private ICostPriceProvider costPriceProvider;
        private Action<DeliveryNote> submitToDocumenExternalInfoService;
        private Action<SalesOrder> savePendingSaleOrder;
        private Action<Ticket> savePendingTicket;
        private Action<Cancellation> saveCancelledPendingSalesOrder;

        public CreateDeliveryNoteFromSalesOrderParams(SerieOrigin seriesOrigin, PosBase pos, User user, DateTime businessDay, PriceList customerPriceList, SalesOrder[] salesOrders, SaleOrderDeliveredQuantity[] deliveredQuantities, InternalOrderServeMode serveMode)
        {
            // At least one order is required, since Address, Customer and Location all read
            // salesOrders.First().
            Check.Require(salesOrders.Any(), "Para crear un albarán hace falta algún pedido");
            // Every delivered quantity must point at one of the given orders. With orders 1 and 2,
            // a quantity for order 3 fails the check, while an empty quantity array passes.
            Check.Require(deliveredQuantities.All(x => x.SaleOrderId.IsIn(salesOrders.Select(o => o.Id).ToArray())),
                "Las cantidades servidas deben pertenecer a los pedidos");
            this.deliveredQuantities = deliveredQuantities;
            this.serveMode = serveMode;
            this.user = user;
            this.businessDay = businessDay;
            this.pos = pos;
            this.salesOrders = salesOrders;
            this.customerPriceList = customerPriceList;
            this.seriesOrigin = seriesOrigin;
        }

        /// <summary>
        /// Like the price list, the delivered quantities and the pending-save delegates, this is
        /// only exposed through its getter and is not passed on by BuildCreateDeliveryNoteParams.
        /// </summary>
        public InternalOrderServeMode ServeMode
        {
            get { return serveMode; }
        }

        public PosBase Pos
        {
            get { return pos; }
        }

        public SalesOrder[] SalesOrders
        {
            get { return salesOrders; }
        }

        public User User
        {
            get { return user; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public SerieOrigin SeriesOrigin
        {
            get { return seriesOrigin; }
        }

        /// <summary>
        /// Returns the list given to the constructor wrapped by ToMaybe rather than the raw
        /// reference.
        /// </summary>
        public Maybe<PriceList> CustomerPriceList
        {
            get { return customerPriceList.ToMaybe(); }
        }

        public SaleOrderDeliveredQuantity[] DeliveredQuantities
        {
            get { return deliveredQuantities; }
        }

        /// <summary>
        /// Taken from the first order only; delivery addresses on later orders are not consulted.
        /// </summary>
        public Address Address
        {
            get { return salesOrders.First().DeliveryAddress; }
        }

        public BuyerCustomer Customer
        {
            get { return salesOrders.First().Customer; }
        }

        public TicketLocation Location
        {
            get { return salesOrders.First().Location; }
        }

        public Action<Cancellation> SaveCancelledPendingSalesOrder
        {
            get { return saveCancelledPendingSalesOrder; }
        }

        /// <summary>
        /// Returns null unless SavePendingSaleOrderUsing was called, and the same holds for the
        /// other two pending-save delegates.
        /// </summary>
        public Action<SalesOrder> SavePendingSalesOrder
        {
            get { return savePendingSaleOrder; }
        }

        public Action<Ticket> SavePendingTicket
        {
            get { return savePendingTicket; }
        }

        public CreateDeliveryNoteFromSalesOrderParams SaveReceivedDeliveryNoteUsing(Action<DeliveryNote> saveDeliveryNote)
        {
            Check.Require(saveDeliveryNote != null, "El delegado para guardar el albarán no puede ser nulo");
            this.saveDeliveryNote = saveDeliveryNote;
            return this;
        }

        public CreateDeliveryNoteFromSalesOrderParams SavePendingTicketUsing(Action<Ticket> savePendingTicket)
        {
            Check.Require(savePendingTicket != null, "El delegado para guardar el ticket pendiente que se va a convertir en pedido, no puede ser null");
            this.savePendingTicket = savePendingTicket;
            return this;
        }

        public CreateDeliveryNoteFromSalesOrderParams SavePendingSaleOrderUsing(Action<SalesOrder> savePendingSaleOrder)
        {
            Check.Require(savePendingSaleOrder != null, "El delegado para guardar el pedido pendiente no puede ser nulo");
            this.savePendingSaleOrder = savePendingSaleOrder;
            return this;
        }

        public CreateDeliveryNoteFromSalesOrderParams SaveCancelledPendingSalesOrderUsing(Action<Cancellation> saveCancelledPendingSalesOrder)
        {
            // This checks the argument that is passed in.
            Check.Require(saveCancelledPendingSalesOrder != null, "El delegado para guardar el pedido pendiente cancelado no puede ser nulo");
            this.saveCancelledPendingSalesOrder = saveCancelledPendingSalesOrder;
            return this;
        }

        public CreateDeliveryNoteFromSalesOrderParams CalculateCostPricesWith(ICostPriceProvider costPriceProvider)
        {
            Check.Require(costPriceProvider != null, "El proveedor de precios de coste no puede ser nulo");
            this.costPriceProvider = costPriceProvider;
            return this;
        }

        public CreateDeliveryNoteFromSalesOrderParams SubmitDeliveryNoteToDocumenExternalInfoServiceUsing(
            Action<DeliveryNote> submitToDocumenExternalInfoService)
        {
            Check.Require(submitToDocumenExternalInfoService != null, "El delegado para enviar a servicios externos no puede ser nulo");
            this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
            return this;
        }

        /// <summary>
        /// Picks the delivery note series from the terminal's provider for SeriesOrigin, split by
        /// whether the user is a trainee, and passes its GenerateSerialNumber on without invoking
        /// it here. The note starts with no collected amounts, zero prepayment and the first
        /// order's address, and is not printed. Its creation date is the current time truncated to
        /// seconds at the moment of building, not of construction. The save delegate, cost price
        /// provider and external-info delegate go through as currently set, and the orders are
        /// linked with RelatesTo.
        /// </summary>
        public CreateDeliveryNoteParams BuildCreateDeliveryNoteParams()
        {
            return new CreateDeliveryNoteParams(Pos.GetSerieProvider(SeriesOrigin).GetDeliveryNoteSerie(User.IsTrainee).GenerateSerialNumber, Pos, user, BusinessDay, new CollectAmount[0], 0, Address)
                .RequestPrint(false)
                .ForceCreationDate(SystemTime.NowTruncToSeconds())
                .SaveUsing(saveDeliveryNote)
                .RelatesTo(salesOrders)
                .CalculateCostPricesWith(costPriceProvider)
                .SubmitToDocumenExternalInfoServiceUsing(submitToDocumenExternalInfoService);
        }
    }
}
