/*
 * Server-side handlers for ticket sales requests, each loading a ticket or invoice through
 * repositories, applying one domain operation to it and returning a response message. The
 * operations are adding loyalty info, payments, table payments or tips, changing removed
 * ingredients, starting a partial closing and blocking a ticket for a POS. Most handlers derive
 * from AutoCommitMessageHandler and only implement Process. BeginPartialTicketClosingHandler
 * instead overrides Handle and opens and commits its own transaction. The payment handlers
 * register event callbacks with On<> before changing the ticket and share the static
 * AuditPaymentsAdded, so both audit added payments the same way.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    #region Class AddTicketLoyaltyInfoHandler

    
    /// <summary>
    /// Attaches a loyalty member id and optional rewards to a ticket loaded for modification from
    /// the sender's POS, then records an audit event.
    /// </summary>
    public class AddTicketLoyaltyInfoHandler : AutoCommitMessageHandler<AddTicketLoyaltyInfoRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IMapper<Bus.Sales.Restaurant.DTOs.RewardDTO, Domain.Loyalty.Reward> mapper;
        private readonly IAuditEventDAO audit;

        public AddTicketLoyaltyInfoHandler(ITicketRepository ticketRepository, IMapper<Bus.Sales.Restaurant.DTOs.RewardDTO, Domain.Loyalty.Reward> mapper, IAuditEventDAO audit)
        {
            this.ticketRepository = ticketRepository;
            this.mapper = mapper;
            this.audit = audit;
        }

        protected override AbstractMessage Process(AddTicketLoyaltyInfoRequest request)
        {
            Ticket ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            string memberId = request.MemberId;

            // ToArray maps the reward DTOs once, so the mapper is not run again when Any() checks
            // for rewards and the same array goes to the ticket.
            var rewards = request.Rewards.Select(mapper.Map).ToArray();
            // The sender's user id is passed with the rewards alongside the member id.
            ticket.AddLoyaltyInfo(memberId, rewards, request.Sender.UserId.Value);

            // The audit type depends on whether rewards were sent; only the rewards variant adds
            // details, built from the request DTOs rather than the mapped domain rewards.
            if (rewards.Any())
                audit.Register(Services.Audit.Event(AuditEventType.Ticket_AddLoyaltyInfoWithRewards, request.Sender, ticket.GlobalId)
                    .Text(Res.Msg.MSG_ADD_LOYALTY_INFO, Services.Audit.String(ticket), memberId)
                    .Details(Services.Audit.Details(request.Rewards)));
            else
                audit.Register(Services.Audit.Event(AuditEventType.Ticket_AddLoyaltyInfo, request.Sender, ticket.GlobalId).Text(Res.Msg.MSG_ADD_LOYALTY_INFO, Services.Audit.String(ticket), memberId));

            return new AddTicketLoyaltyInfoResponse();
        }
    }

    #endregion

    #region Class AddTicketPaymentsHandler

    
    public class AddTicketPaymentsHandler : AutoCommitMessageHandler<AddTicketPaymentsRequest>
    {
        /// <summary>
        /// Audits the net amount of the new payments as PaidAmount minus ChangeAmount summed over
        /// all of them. For example, 50 paid with 20 change gives 30 and is logged as a payment,
        /// while 0 paid with 10 change gives -10 and is logged as a refund of 10. A net of exactly
        /// zero, including an empty sequence, counts as a payment.
        /// </summary>
        public static void AuditPaymentsAdded(IAuditEventDAO auditory, Ticket ticket, IEnumerable<DocumentPayment> newPayments, Bus.Common.DTOs.SenderDTO sender)
        {
            var paymentsSum = newPayments.Sum(x => x.PaidAmount - x.ChangeAmount);

            if (paymentsSum >= 0)
            {
                auditory.Register(Services.Audit.Event(AuditEventType.Ticket_AddPayment, sender, ticket.GlobalId)
                              .Text(Res.Msg.MSG_TICKET_PAYMENT_ADDED_2, Services.Audit.String(ticket), paymentsSum));
            }
            else
            {
                auditory.Register(Services.Audit.Event(AuditEventType.Ticket_RefundPayment, sender, ticket.GlobalId)
                              .Text(Res.Msg.MSG_TICKET_PAYMENT_REMOVED_2, Services.Audit.String(ticket), Math.Abs(paymentsSum)));
            }
        }

        private readonly ITicketRepository repository;
        private readonly ICollectAmountFactory paymentsMapper;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ILastSaleMapper saleMapper;

        public AddTicketPaymentsHandler(ITicketRepository repository, IAuditEventDAO auditory, ICollectAmountFactory paymentsMapper, IPosRepository posRepository, ILastSaleMapper saleMapper)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.paymentsMapper = paymentsMapper;
            this.posRepository = posRepository;
            this.saleMapper = saleMapper;
        }

        protected override AbstractMessage Process(AddTicketPaymentsRequest request)
        {
            // The callback is registered before the ticket is changed, so a
            // TicketPaymentAddedEvent raised while payments are added is audited with this
            // request's sender.
            On<TicketPaymentAddedEvent>(x => AuditPaymentsAdded(auditory, x.Ticket, x.NewPayments, request.Sender));
            Ticket ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);
            PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
            // The payment date comes from GetPaymenDate, which keeps it distinct from the dates of
            // the payments already on the ticket.
            AddPayments(ticket, pos, GetPaymenDate(ticket), request.PrepayAmount, request.Payments, paymentsMapper);
            // The response is mapped from the ticket after the payments are added, so it reflects
            // the new state.
            return new AddTicketPaymentsResponse { Sale = saleMapper.Map(ticket, request) };
        }

        /// <summary>
        /// Returns the current time truncated to seconds, but if any existing payment already has
        /// that exact timestamp it sleeps in 100 ms steps and re-reads the clock until a new second
        /// begins. The wait is roughly a second at most, since the loop ends once the clock passes
        /// the taken second.
        /// </summary>
        private DateTime GetPaymenDate(Ticket ticket)
        {
            DateTime now = SystemTime.NowTruncToSeconds();
            while (ticket.Payments.Any(x => x.Date == now))
            {
                Thread.Sleep(100);
                now = SystemTime.NowTruncToSeconds();
            }
            return now;
        }

        /// <summary>
        /// Turns the payment DTOs into CollectAmount values for the given POS, combines them with
        /// the date and prepay amount in a PaymentsBuilder, and adds the built payments to the
        /// ticket. It is public and static so it can be used outside this handler.
        /// </summary>
        public static void AddPayments(Ticket ticket, PosBase pos, DateTime date, decimal prepayAmount, PaymentDTO[] payments, ICollectAmountFactory paymentsMapper)
        {
            CollectAmount[] collection = paymentsMapper.Create(pos, payments);
            PaymentsBuilder builder = new PaymentsBuilder(date, prepayAmount, collection);
            ticket.AddPayments(pos, builder.Build());
        }
    }
    #endregion

    #region Class AddTicketTablePaymentHandler

    /// <summary>
    /// Adds exactly one table payment to a ticket. A printer failure during the operation turns the
    /// response into a PrintError carrying the printer's message.
    /// </summary>
    public class AddTicketTablePaymentHandler : AutoCommitMessageHandler<AddTicketTablePaymentRequest>
    {
        private readonly ITicketRepository repository;
        private readonly ICollectAmountFactory collectAmountFactory;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public AddTicketTablePaymentHandler(ITicketRepository repository, IAuditEventDAO auditory, ICollectAmountFactory collectAmountFactory, IPosRepository posRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.collectAmountFactory = collectAmountFactory;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(AddTicketTablePaymentRequest request)
        {
            // Both callbacks are registered before the ticket is loaded, so events raised while
            // the payment is added are caught.
            On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));
            On<TicketPaymentAddedEvent>(x => AddTicketPaymentsHandler.AuditPaymentsAdded(auditory, x.Ticket, x.NewPayments, request.Sender));

            Ticket ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);
            PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
            // Unlike AddTicketPaymentsHandler, the date is the current second as read, with no
            // wait to avoid matching an existing payment's timestamp.
            AddPayment(ticket, pos, SystemTime.NowTruncToSeconds(), request.PrepayAmount, request.Payment, collectAmountFactory);
            return new AddTicketTablePaymentResponse();
        }

        /// <summary>
        /// Wraps the single DTO in an array for the factory. Build().Single() throws
        /// InvalidOperationException unless the builder yields exactly one payment.
        /// </summary>
        public static void AddPayment(Ticket ticket, PosBase pos, DateTime date, decimal prepayAmount, PaymentDTO payment, ICollectAmountFactory collectAmountFactory)
        {
            CollectAmount[] collection = collectAmountFactory.Create(pos, payment.AsArray());
            PaymentsBuilder builder = new PaymentsBuilder(date, prepayAmount, collection);
            ticket.AddTablePayment(pos,builder.Build().Single());
        }
    }

    #endregion

    #region Class AddTipHandler

    
    /// <summary>
    /// Adds a tip to an invoice rather than a ticket, audits it against the invoice's first ticket,
    /// and returns the invoice's tips.
    /// </summary>
    public class AddTipHandler : AutoCommitMessageHandler<AddTipRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPaymentMethodRepository methodRepository;
        private readonly IPosRepository posRepository;
        private readonly IMapper<TipPayment, TipPaymentDTO> tipMapper;
        private readonly IAuditEventDAO audit;

        public AddTipHandler(IInvoiceRepository invoiceRepository, IPaymentMethodRepository methodRepository, IAuditEventDAO audit, IPosRepository posRepository, IMapper<TipPayment, TipPaymentDTO> tipMapper)
        {
            this.invoiceRepository = invoiceRepository;
            this.methodRepository = methodRepository;
            this.audit = audit;
            this.posRepository = posRepository;
            this.tipMapper = tipMapper;
        }

        protected override AbstractMessage Process(AddTipRequest request)
        {
            Invoice invoice = invoiceRepository.FindById(request.InvoiceId);
            PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
            invoice.AddTip(CreateTipPayment(pos, request.Tip));
            // GetTicketGlobalIds()[0] needs the invoice to reference at least one ticket, and the
            // audit details list all of the invoice's payments.
            audit.Register(Services.Audit.Event(AuditEventType.Ticket_UpdateTips, request, invoice.GetTicketGlobalIds()[0])
                .Text(Res.Msg.MSG_TICKET_TIPS_UPDATED, Services.Audit.String(invoice))
                .Details(Services.Audit.Details(invoice.Payments)));
            // Every tip on the invoice is returned, not only the one just added.
            return new AddTipResponse { Tips = invoice.Tips.Select(tipMapper.Map).ToArray() };
        }

        /// <summary>
        /// Builds the domain tip, charged to the master of the originating POS at the current
        /// second.
        /// </summary>
        private TipPayment CreateTipPayment(PosBase originPos, TipPaymentDTO tip)
        {
            var method = methodRepository.FindById(tip.MethodId);
            // A null or empty transaction id yields CardTransaction.Null instead of a card
            // transaction. tip.CardTransaction itself is dereferenced, so it must be present even
            // when no card was used.
            var transaction = string.IsNullOrEmpty(tip.CardTransaction.TransactionId)
                ? CardTransaction.Null
                : new CardTransaction(tip.CardTransaction.TransactionId, tip.CardTransaction.XmlDetails, tip.CardTransaction.TransactionType);
            return new TipPayment(originPos.Master, SystemTime.NowTruncToSeconds(), method, tip.Amount, transaction);
        }
    }

    #endregion

    #region Class AdjustTicketLineIngredients

    /// <summary>
    /// Handler para ajustar los ingredientes de una línea de ticket.
    /// Adicionalmente se realiza un registro de auditoría con los detalles del cambio.
    /// </summary>
    public class AdjustTicketLineIngredientsHandler : AutoCommitMessageHandler<AdjustTicketLineIngredientsRequest>
    {

        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO audit;

        public AdjustTicketLineIngredientsHandler(ITicketRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(AdjustTicketLineIngredientsRequest request)
        {
            Ticket ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);
            // The line is looked up by id on the loaded ticket, so it must belong to that ticket.
            TicketLine line = ticket.GetLineById(request.TicketLineId);

            // Set the corresponding ingredients to the ticket's line.
            ticket.ChangeIngredients(line, request.RemovedIngredients.Select(r =>
                new RemovedIngredient(r.ProductId, r.SaleFormatId, r.SaleFormatName)));

            // The ingredient names are read from the line after ChangeIngredients, so the audit
            // shows what the line holds then, joined with ", ". An empty list gives an empty text.
            audit.Register(Services.Audit.Event(AuditEventType.Ticket_AdjustIngredients, request, ticket.GlobalId)
                .Text(Res.Msg.MSG_ADDINS_CHANGED, Services.Audit.String(ticket), line.Product.SaleFormatName,
                string.Join(", ", line.RemovedIngredients.Select(r => r.SaleFormatName).ToArray())));

            return new AdjustTicketLineIngredientsResponse();
        }
    }
    #endregion

    #region Class BeginPartialTicketClosing

    /// <summary>
    /// Starts closing part of a ticket by building a new closing ticket from the chosen line
    /// quantities, saving it and auditing the link to the original. It runs inside an explicitly
    /// opened transaction rather than an auto-commit handler.
    /// </summary>
    public class BeginPartialTicketClosingHandler : AbstractMessageHandler<BeginPartialTicketClosingRequest>
    {
        private readonly ITicketRepository repository;
        private readonly ITicketFactory factory;
        private readonly ISplitTicketService service;
        private readonly IMapper<Ticket, TicketDTO> mapper;
        private readonly IAuditEventDAO auditory;
        private readonly IOnlineReservationRepository reservationRepository;

        public BeginPartialTicketClosingHandler(ITicketRepository repository, ITicketFactory factory, ISplitTicketService service, IMapper<Ticket, TicketDTO> mapper, IAuditEventDAO auditory, IOnlineReservationRepository reservationRepository)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.auditory = auditory;
            this.reservationRepository = reservationRepository;
            this.factory = factory;
            this.service = service;
        }
        
        public override AbstractMessage Handle(BeginPartialTicketClosingRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                // The original is loaded read-only, and only the new closing ticket is saved here.
                // A frozen original is rejected before anything is created.
                Ticket original = repository.GetForReadOnly(message.OriginalTicketId);

                if (original.IsFrozen)
                    throw new FrozenTicketException(original.Id);

                Ticket closing = CreateClosingTicket(factory, service, reservationRepository, original, message.ClosingQuantities, message.ClosingTableCompanions);

                repository.Save(closing);

                var response = new BeginPartialTicketClosingResponse
                {
                    Ticket = mapper.Map(closing),
                };

                auditory.Register(Services.Audit.Event(AuditEventType.Ticket_BeginPartialClosing, message, closing.GlobalId)
                    .Text(Res.Msg.MSG_TICKET_END_BEGIN_PARTIAL_TICKET_CLOSING, Services.Audit.String(closing), Services.Audit.String(original))
                    .Details(Localize.Text(Res.Msg.MSG_TICKET_END_BEGIN_PARTIAL_TICKET_CLOSING_ORIGINAL_TICKET, original.GlobalId)));
                // The audit is registered before Commit, inside the same transaction as the saved
                // closing ticket.
                tx.Commit();
                return response;
            }
        }

        /// <summary>
        /// Builds the closing ticket in two clones so that all its lines are new, unsaved objects.
        /// The split service then moves the requested quantities into it and the pieces are copied
        /// across.
        /// </summary>
        public static Ticket CreateClosingTicket(ITicketFactory factory, ISplitTicketService service, IOnlineReservationRepository reservationRepository,
            Ticket originalTicket, ClosingQuantityDTO[] quantities, int? tableCompanions)
        {
            //Clone the original ticket because we want to have new unsaved TicketLine objects
            Ticket newOriginal = factory.CloneOpenedWithIdentity(originalTicket, false);

            //Move all splitted lines and create the new closing ticket
            service.MoveLinesToClosing(newOriginal, quantities);

            //Clone the new original (so all lines that have been moved will now be new)
            Ticket closingTicket = factory.CloneOpenedWithoutIdentity(newOriginal, false);

            //Calculate min required amount by compaing and set table companions
            decimal companionMinAmount = POS.Common.Ordering.Math.Round(newOriginal.TableCompanions == null ? 0 : newOriginal.MinRequiredAmount / newOriginal.TableCompanions.Value, 3);
            // The closing ticket's minimum is its companion count times the per-companion share of
            // the original's minimum, with null companions counted as 0. For example, a minimum of
            // 100 over 3 companions gives 33.333 after rounding to three decimals, so 2 closing
            // companions need 66.666. If the original has no companion count, the share is 0.
            closingTicket.MinRequiredAmount = (tableCompanions ?? 0) * companionMinAmount;
            closingTicket.SetTableCompanions(tableCompanions, Maybe<SoldProduct>.Empty, null, null, null, companionMinAmount);

            // The default discount rate and the user who applied it are copied only when the
            // original has the default discount applied.
            if (originalTicket.IsDefaultDiscountApplied)
                closingTicket.SetDiscountRate(originalTicket.DiscountRate, originalTicket.DiscountRateUserId);

            // When the quantities close the whole ticket, the closing ticket keeps its payments
            // and takes over the reservation. Otherwise its payments are cleared and the
            // reservation's offer is removed from it.
            bool isTheLastPartialTicketToClose = service.IsClosingTheWholeTicket(originalTicket, quantities);
            if (!isTheLastPartialTicketToClose)
            {
                closingTicket.ClearAllPayments(); //Partial tickets should have no payments
            }            

            // The lambda works on the online reservation linked to the original ticket's id,
            // chosen by whether this closing covers the whole ticket.
            reservationRepository.FindByTicketId(originalTicket.Id).Apply(reservation =>
            {
                if (isTheLastPartialTicketToClose)
                {
                    reservation.ChangeTicket(closingTicket);
                }
                else 
                {
                    //A Partial Ticket should not have information about the offer, just the Full Ticket must hold it
                    closingTicket.SetOffers(closingTicket.Offers.Where(x => x.Code != reservation.AppliedOfferCode));
                }
            });

            return closingTicket;
        }
    }
    #endregion

    #region Class BlockTicketByPosHandler

    /// <summary>
    /// Establece que un ticket ha sido abierto por un POS impidiendo la edición del mismo
    /// desde otros TPVS.
    /// </summary>
    public class BlockTicketByPosHandler : AutoCommitMessageHandler<BlockTicketByPosRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;

        public BlockTicketByPosHandler(ITicketRepository ticketRepository, IPosRepository posRepository)
        {
            this.ticketRepository = ticketRepository;
            this.posRepository = posRepository;
        }

        /// <summary>
        /// Loads the ticket for modification and the sender's POS entity, then marks the ticket as
        /// blocked by that POS. No audit event is recorded.
        /// </summary>
        protected override AbstractMessage Process(BlockTicketByPosRequest request)
        {
            var target = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            target.BlockedByPos(pos);
            return new BlockTicketByPosResponse();
        }
    }
    #endregion
}
