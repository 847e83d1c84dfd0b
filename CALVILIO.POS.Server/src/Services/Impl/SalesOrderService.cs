/*
 * Creates sales orders from tickets, and cancels, rejects and reopens them into tickets,
 * registering an audit event for each step. Create first checks the basic-invoice limit for
 * prepaid take-out orders and whether table orders are suspended for the sale center. It then
 * builds the order and applies the workplace's settings for its type. Take-out orders get a
 * delivery status, which may mean rejection, and may also be prepared and invoiced. Table orders
 * may be prepared, and are then either invoiced or reopened into the ticket already open at the
 * same location. Cancel and Reject share DoCancel, which saves an unpaid cancellation and marks
 * non-standard orders rejected.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Mappers;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Server.Services.Impl
{
    public partial class SalesOrderService : ISalesOrderService
    {
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IAuditEventDAO audit;
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IPreparationCounterRepository preparationCounterRepository;
        private readonly ICancellationRepository cancellationRepository;
        private readonly IRefundDeliveryPaymentService refundService;
        private readonly IInvoiceService invoiceService;
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IMapper<TicketLocation, TicketLocationDTO> locationMapper;
        private readonly ISmartMenuOrderSuspendService smartMenuOrderSuspendService;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IExternalDeliveryPlatformAPI externalDeliveryPlatformAPI;
        private readonly IDocumentExternalInfoService externalInfoService;
        private readonly ISerieRepository serieRepository;

        public SalesOrderService(
            ISalesOrderRepository salesOrderRepository,
            ICreateDocumentParamsFactory paramsFactory,
            IAuditEventDAO audit,
            ITicketRepository ticketRepository,
            IPosRepository posRepository,
            IUserRepository userRepository,
            IPreparationCounterRepository preparationCounterRepository,
            ICancellationRepository cancellationRepository,
            IRefundDeliveryPaymentService refundService,
            IInvoiceService invoiceService,
            IMapper<TicketLocation, TicketLocationDTO> locationMapper,
            ISmartMenuOrderSuspendService smartMenuOrderSuspendService,
            ISaleCenterRepository saleCenterRepository,
            IExternalDeliveryPlatformAPI externalDeliveryPlatformAPI,
            ISerieRepository serieRepository,
            IDocumentExternalInfoService externalInfoService)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.audit = audit;
            this.ticketRepository = ticketRepository;
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.preparationCounterRepository = preparationCounterRepository;
            this.cancellationRepository = cancellationRepository;
            this.refundService = refundService;
            this.invoiceService = invoiceService;
            this.locationMapper = locationMapper;
            this.smartMenuOrderSuspendService = smartMenuOrderSuspendService;
            this.saleCenterRepository = saleCenterRepository;
            this.externalDeliveryPlatformAPI = externalDeliveryPlatformAPI;
            this.serieRepository = serieRepository;
            this.externalInfoService = externalInfoService;
            this.paramsFactory = paramsFactory;
        }

        /// <summary>
        /// Returns empty when applying the settings reopened the new order into a ticket, otherwise
        /// the created order.
        /// </summary>
        public Maybe<SalesOrder> Create(SenderDTO sender, int ticketId,
            CreateSalesOrderParams @params)
        {
            // The ticket is loaded for modification in the scope of the sender's POS.
            var ticket = this.ticketRepository.GetForModification(ticketId, sender.PosId);

            AssertDeliverySettingsCanBeApplied(ticket, @params);
            AssertTableOrderIsNotSuspended(ticket, @params);

            var order = SalesOrder.Create(@params, ticket);
            this.preparationCounterRepository.SetPreparationNumberIfNeeded(ticket, @params.OriginPos);

            // The audited amount is the sum of paid minus change per payment: for example, 20 paid
            // with 5 change plus 10 paid gives 25.
            this.audit.Register(Audit.Event(AuditEventType.SalesOrder_Create, sender, ticket.GlobalId)
                .Text(Res.Msg.MSG_CREATE_SALES_ORDER, order.SerialNumber, Audit.String(order.Customer),
                    order.Payments.Sum(x => x.PaidAmount - x.ChangeAmount))
                .Details(Audit.Details(order)));

            var wasReopened = false;
            // The handler only flags reopen events for this order, and |= keeps the flag set once
            // any of them has fired.
            using (DomainEvents.Register<SalesOrderReopenedEvent>(@event => { wasReopened |= @event.SalesOrder == order; }))
            {
                this.ApplyDeliverySettingsToNewOrder(sender, @params.OriginPos, order);
                this.ApplyTableOrderSettingsToNewOrder(sender, @params.OriginPos, order);
                return wasReopened ? Maybe<SalesOrder>.Empty : order;
            }
        }

        private void AssertTableOrderIsNotSuspended(Ticket ticket, CreateSalesOrderParams @params)
        {
            if (@params.Type != SalesOrderType.Table)
            {
                return;
            }

            // A suspended sale center stops creation with a localized message that names it.
            if (this.smartMenuOrderSuspendService.IsTableOrderSuspendedFor(ticket.SaleCenterId))
            {
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_CANNOT_CREATE_TABLE_ORDER_FOR_SUSPENDED_LOCATION,
                        ticket.Location.SaleCenterName));
            }
        }

        private void AssertDeliverySettingsCanBeApplied(Ticket ticket, CreateSalesOrderParams @params)
        {
            if (!@params.Type.IsTakeOut()) return;

            @params.OriginPos.Workplace.GetSmartMenuOrderSettings(@params.Type)
                .Convert(x => (TakeOutSettings)x)
                .Apply(settings =>
                {
                    // When the prepayment covers the net amount (net 30, prepay 30) and paid
                    // orders get invoiced, the ticket is checked against the basic invoice maximum
                    // before the order is created.
                    if (ticket.Amount.Net <= @params.PrepayAmount &&
                        settings.EmitInvoiceOnNewPaidOrder)
                    {
                        Invoice.CheckMaxAllowedAmountForBasicInvoice(DocumentType.BasicInvoice, ticket.AsArray());
                    }
                });
        }

        private void ApplyTableOrderSettingsToNewOrder(SenderDTO sender, PosBase originPos, SalesOrder order)
        {
            if (order.Type != SalesOrderType.Table)
            {
                return;
            }

            order.Pos.Group.Workplace.GetSmartMenuOrderSettings(order.Type)
                .Convert(x => (TableOrderSettings)x)
                .Apply(settings =>
                {
                    // An order counts as paid only with at least one payment and nothing pending,
                    // so an order with no payments is unpaid even when nothing is pending.
                    var isPaid = order.Payments.Any() && order.PendingAmount == 0;
                    var emitInvoice = isPaid && settings.EmitInvoiceOnPaidOrder;

                    // Whether the order is prepared depends on the setting for its paid state:
                    // PreparePaidOrder or PrepareUnpaidOrder.
                    if ((isPaid && settings.PreparePaidOrder) || (!isPaid && settings.PrepareUnpaidOrder))
                    {
                        Ticket.Prepare(originPos, order.User, order.Ticket);
                    }

                    // Invoicing takes the place of reopening, so an invoiced table order is not
                    // moved into a table ticket.
                    if (emitInvoice)
                    {
                        this.InvoiceOrder(sender, order, originPos);
                        return;
                    }

                    this.ReopenTableOrder(
                        sender,
                        order
                    );
                });
        }

        private void ReopenTableOrder(SenderDTO sender, SalesOrder order)
        {
            // The target is the oldest opened ticket at the same location, with ties broken by id,
            // and the order's own ticket is excluded; if there is none, the target id stays null.
            var ticketInTable = this.ticketRepository.FindOpenedInLocation(
                    order.Location.SaleCenterId, order.Location.SaleLocationName, true)
                .OrderBy(x => x.CreationDate).ThenBy(x => x.Id)
                .FirstOrDefault(x => x.Id != order.Ticket.Id);

            // The target ticket's companion count is read before Reopen runs.
            var originalTableCompanions = ticketInTable?.TableCompanions;

            var reopenParams = this.paramsFactory.ReopenSalesOrderParamsFromSmartMenu(
                new ReopenSalesOrderParamsFromSmartMenuDTO
                {
                    Location = this.locationMapper.Map(order.Location),
                    TargetTicketId = ticketInTable?.Id,
                },
                order.Pos.Id,
                order.User.Id
            );

            var reopenedTicket = this.Reopen(sender, order.Id, reopenParams);

            // Companions are merged only when both counts are known; a missing target ticket
            // returns here, which also keeps ticketInTable non-null below.
            if (!originalTableCompanions.HasValue || !order.TableCompanions.HasValue)
            {
                return;
            }

            var saleCenter = this.saleCenterRepository.FindById(reopenedTicket.Location.SaleCenterId);
            // The larger count wins: a table of 4 with an order for 2 keeps 4.
            var tableCompanions = global::System.Math.Max(originalTableCompanions.Value, order.TableCompanions.Value);

            // The opener user and POS come from the existing table ticket, and the minimum amount
            // comes from the reopened ticket's sale center.
            reopenedTicket.SetTableCompanions(
                tableCompanions,
                Maybe<SoldProduct>.Empty,
                ticketInTable.OpenerUser,
                ticketInTable.OpenerPos,
                null,
                saleCenter.MinTableCompanionAmount);
        }

        private void ApplyDeliverySettingsToNewOrder(SenderDTO sender, PosBase originPos, SalesOrder order)
        {
            if (!order.IsTakeOut()) return;

            order.Pos.Group.Workplace.GetTakeOutSettings(order.Type)
                .Apply(settings =>
                {
                    // Unlike table orders, a take-out order is paid whenever nothing is pending,
                    // even if it has no payments.
                    var isPaid = order.PendingAmount == 0;
                    var newStatus = isPaid ? settings.NewPaidOrderStatus : settings.NewUnpaidOrderStatus;

                    // Rejected goes through Reject, which cancels the order and audits it, and
                    // skips preparation and invoicing.
                    if (newStatus == DeliveryStatus.Rejected)
                    {
                        this.Reject(sender, order.Id);
                        return;
                    }

                    order.SetStatus(newStatus);

                    // The ticket is prepared only when Preparing was requested and the order's
                    // status is actually Preparing after SetStatus.
                    if (newStatus == DeliveryStatus.Preparing && order.DeliveryStatus == DeliveryStatus.Preparing)
                    {
                        Ticket.Prepare(originPos, order.User, order.Ticket.AsArray());
                    }

                    if (isPaid && settings.EmitInvoiceOnNewPaidOrder)
                    {
                        this.InvoiceOrder(sender, order, originPos);
                    }
                });
        }

        private void InvoiceOrder(SenderDTO sender, SalesOrder order, PosBase originPos)
        {
            // The business day is the origin POS's day if it is open, otherwise today; the
            // creation date is truncated to seconds and the buyer is the order's customer.
            var createParams = this.paramsFactory
                .InvoiceParamsFromSmartMenuOrder(
                    new InvoiceParamsFromSmartMenuOrderDTO
                    {
                        BusinessDay = originPos.IsDayOpened ? originPos.GetBusinessDay() : SystemTime.Today(),
                        CreationDate = SystemTime.NowTruncToSeconds(), 
                    },
                    originPos.Id,
                    order.User.Id
                )
                .SetBuyerCustomer(order.Customer);

            this.invoiceService.CreateFromOrder(sender, order.Id, createParams);
        }

        public bool Cancel(SenderDTO sender, int orderId, CancelSalesOrderParams @params,
            out string errorMessage)
        {
            // The error message is left empty unless the delivery platform reports a failure.
            errorMessage = "";

            var originPos = @params.OriginPos;
            var user = this.userRepository.FindById(sender.UserId.Value);
            var order = this.salesOrderRepository.GetById(orderId);

            // Orders whose delivery person uses a delivery platform are unassigned there first; if
            // that fails, nothing is cancelled and the platform's message is returned.
            if (order.DeliveryPerson.UseDeliveryPlatform &&
                !this.externalDeliveryPlatformAPI.UnassignDeliveryPerson(order, order.DeliveryPerson, out errorMessage))
            {
                return false;
            }

            this.DoCancel(originPos, user, order, @params.BusinessDay, @params.CreationDate);

            this.audit.Register(Audit.Event(AuditEventType.SalesOrder_Cancel, sender, order.Ticket.GlobalId)
                .Text(Res.Msg.MSG_CANCEL_SALES_ORDER, order.SerialNumber, Audit.String(order.Ticket.Customer)));

            return true;
        }

        public void Reject(SenderDTO sender, int orderId)
        {
            // Reject passes no dates, so DoCancel takes the business day and creation date from
            // the sender's POS.
            var originPos = this.posRepository.FindById(sender.PosId.Value);
            var user = this.userRepository.FindById(sender.UserId.Value);
            var order = this.salesOrderRepository.GetById(orderId);

            this.DoCancel(originPos, user, order);

            // The audit reads the status after DoCancel, which is Rejected for any order that is
            // not standard.
            this.audit.Register(Audit.Event(AuditEventType.SalesOrder_Reject, sender, order.Ticket.GlobalId)
                .Text(Res.Msg.MSG_CHANGE_SALES_ORDER_DELIVERY_STATUS,
                    order.SerialNumber,
                    order.DeliveryStatus.GetDescription()
                ).Details(Audit.Details(order)));
        }

        /// <summary>
        /// Saves the order's cancellation; without a business day or creation date it takes those a
        /// cancellation from the origin POS would have.
        /// </summary>
        private void DoCancel(PosBase originPos, User user, SalesOrder order, DateTime? businessDay = null, DateTime? creationDate = null)
        {
            var fromPos = CancelSalesOrderParams.FromPos(originPos);
            // The cancellation is of type UnPaid with an empty final argument, and it is saved
            // through the cancellation repository's Add.
            Cancellation.Create(new CreateCancellationParams(originPos, user, businessDay ?? fromPos.BusinessDay, creationDate ?? fromPos.CreationDate, CancellationType.UnPaid, string.Empty)
                .SaveUsing(cancellationRepository.Add), order);
            ApplyDeliverySettingsToCancelledOrder(order);
        }

        private void ApplyDeliverySettingsToCancelledOrder(SalesOrder order)
        {
            // Standard orders keep their delivery status; every other type becomes Rejected once
            // cancelled.
            if (order.Type == SalesOrderType.Standard)
            {
                return;
            }

            order.SetStatus(DeliveryStatus.Rejected);
        }

        public Ticket Reopen(SenderDTO sender, int orderId, ReopenSalesOrderParams @params)
        {
            var order = this.salesOrderRepository.GetById(orderId);
            var newTicket = SalesOrder.Reopen(@params, order);
            var user = this.userRepository.FindById(sender.UserId.Value);

            // Throws when the user's trainee flag doesn't match the order's series; this check
            // runs after SalesOrder.Reopen has built the new ticket.
            this.EnsureCanHandleSeries(user, order.SerialNumber.SerieName);

            // Two events are registered: one on the order's ticket, and one on the new ticket that
            // links back to the order.
            this.audit.Register(Audit.Event(AuditEventType.Ticket_Reopen, sender, order.Ticket.GlobalId)
                .Text(Res.Msg.MSG_SALES_ORDER_REOPENED, order.SerialNumber, newTicket.Location.FullDescription));

            this.audit.Register(Audit.Event(AuditEventType.Ticket_FromSalesOrder, sender, newTicket.GlobalId)
                .Text(Res.Msg.MSG_TICKET_CREATED_FROM_SALES_ORDER, Audit.String(newTicket), Audit.String(order)));

            return newTicket;
        }

        /// <summary>
        /// Training series are for trainee users only, and the other series for the rest.
        /// </summary>
        private void EnsureCanHandleSeries(User user, params string[] serieNames)
        {
            // Duplicate names are checked once and unknown series are skipped; for each series
            // found, IsForTraining must equal the user's IsTrainee, otherwise the precondition
            // fails with a message naming the user and the series.
            foreach (var serie in serieNames.Distinct().Select(serieRepository.FindByName).Where(x => x != null))
                CALVILIO.Common.DBC.Check.Require(serie.IsForTraining == user.IsTrainee, string.Format("El usuario {0} no puede usar la serie {1}", user.Name, serie.Name));
        }
    }
}
