/*
 * Carries out delivery note operations on the server and writes audit entries for each one. Each
 * public method first loads or builds the ticket or note it needs through the repositories or the
 * ticket factory. It then hands the domain work to static DeliveryNote methods and registers audit
 * events against the global ids of the tickets involved. Cancel and Reopen first run
 * EnsureCanHandleSeries on the note's series; the two Create overloads make no such check.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl
{
    public partial class DeliveryNoteService : IDeliveryNoteService
    {
        readonly IAuditEventDAO audit;
        readonly ITicketRepository ticketRepository;
        readonly IPreparationCounterRepository preparationCounterRepository;
        readonly IDeliveryNoteRepository deliveryNoteRepository;
        readonly ISerieRepository serieRepository;
        readonly IUserRepository userRepository;
        readonly Domain.Factories.ITicketFactory ticketFactory;

        public DeliveryNoteService(
            IAuditEventDAO audit,
            ITicketRepository ticketRepository,
            IPreparationCounterRepository preparationCounterRepository,
            IDeliveryNoteRepository deliveryNoteRepository,
            ISerieRepository serieRepository,
            IUserRepository userRepository,
            Domain.Factories.ITicketFactory ticketFactory)
        {
            this.audit = audit;
            this.ticketRepository = ticketRepository;
            this.preparationCounterRepository = preparationCounterRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.serieRepository = serieRepository;
            this.userRepository = userRepository;
            this.ticketFactory = ticketFactory;
        }

        /// <summary>
        /// Loads the ticket with the sender's POS id and assigns a preparation number for the
        /// origin POS when needed. Only then is the note built, so the note is made from the ticket
        /// after that step.
        /// </summary>
        public DeliveryNote Create(SenderDTO sender, int ticketId, CreateDeliveryNoteParams @params)
        {
            var ticket = ticketRepository.GetForModification(ticketId, sender.PosId);
            preparationCounterRepository.SetPreparationNumberIfNeeded(ticket, @params.OriginPos);

            var note = DeliveryNote.Create(@params, ticket);

            // auditar
            audit.Register(Audit.Event(AuditEventType.DeliveryNote_Create, sender, note.Ticket.GlobalId)
                .Text(Res.Msg.MSG_DELIVERY_NOTE_CREATED, Audit.String(note), Audit.String(note.Customer), note.Payments.Amount)
                );

            return note;
        }

        /// <summary>
        /// Takes the same params type as Create and returns nothing. The cancelling note from
        /// DeliveryNote.Cancel is used only for the audit entries, and sender.UserId must be set.
        /// </summary>
        public void Cancel(SenderDTO sender, int noteId, CreateDeliveryNoteParams @params)
        {
            var note = deliveryNoteRepository.FindById(noteId);
            var user = userRepository.FindById(sender.UserId.Value);
            // The series check runs before DeliveryNote.Cancel, so a user with the wrong trainee
            // status fails it before any cancelling note is built.
            EnsureCanHandleSeries(user, note.SerialNumber.SerieName);

            var cancelNote = DeliveryNote.Cancel(@params, note);

            // auditar
            audit.Register(Audit.Event(AuditEventType.Ticket_DeliveryNoteCancelled, sender, note.Ticket.GlobalId)
                .Text(Res.Msg.MSG_DELIVERY_NOTE_ORIGINAL_CANCELLED, Audit.String(cancelNote)));
            // Same event type as the entry above but filed under another ticket: the entry above
            // goes under the original note's ticket, this one under the cancelling note's ticket.
            audit.Register(Audit.Event(AuditEventType.Ticket_DeliveryNoteCancelled, sender, cancelNote.Ticket.GlobalId)
                .Text(Res.Msg.MSG_DELIVERY_NOTE_CANCELLED, Audit.String(cancelNote), Audit.String(note), Audit.String(note.Customer)));
        }

        public Ticket Reopen(SenderDTO sender, int deliveryNoteId, ReopenDeliveryNoteParams @params)
        {
            var deliveryNote = deliveryNoteRepository.FindById(deliveryNoteId);
            var user = userRepository.FindById(sender.UserId.Value);

            EnsureCanHandleSeries(user, deliveryNote.SerialNumber.SerieName);

            var ticket = DeliveryNote.Reopen(@params, deliveryNote);

            // auditar
            audit.Register(Audit.Event(AuditEventType.DeliveryNote_Reopen, sender, deliveryNote.TicketGlobalId)
                .Text(Res.Msg.MSG_DELIVERY_NOTE_REOPENED, Audit.String(deliveryNote), ticket.Location.FullDescription));
            // The reopen is filed under the note's TicketGlobalId, and the new ticket's creation
            // under that ticket's own GlobalId.
            audit.Register(Audit.Event(AuditEventType.Ticket_FromDeliveryNote, sender, ticket.GlobalId)
                .Text(Res.Msg.MSG_TICKET_CREATED_FROM_DELIVERY_NOTE, Audit.String(ticket), Audit.String(deliveryNote)));

            return ticket;
        }
        
        /// <summary>
        /// Builds a fresh ticket for the given location, POS, user and business day. The buyer is
        /// set with the customer price list and the ticket's current list, with customer discounts
        /// off.
        /// </summary>
        public DeliveryNote Create(SenderDTO sender, CreateDeliveryNoteFromSalesOrderParams @params)
        {
            var ticket = ticketFactory.CreateFor(@params.Location, @params.Pos, @params.User, @params.BusinessDay);
            ticket.SetBuyerCustomer(@params.Customer, @params.CustomerPriceList, ticket.PriceList, applyCustomerDiscounts: false);

            // The out parameter returns pairs of origin order and pending order, and each pair
            // gets exactly one audit entry below.
            var note = DeliveryNote.DeliverInternalOrders(@params, ticket, out var cancellations);

            cancellations.Each(x =>
            {
                // Under CancelPending a pair is logged as a sales order cancellation, otherwise as
                // a pending order created from it. The return keeps a pair from getting both
                // entries.
                if (@params.ServeMode == InternalOrderServeMode.CancelPending)
                {
                    audit.Register(Audit.Event(AuditEventType.SalesOrder_Cancel, sender, x.originOrder.Ticket.GlobalId)
                        .Text(Res.Msg.MSG_CANCEL_PENDING_SALES_ORDER, x.originOrder.SerialNumber, Audit.String(x.pending.SerialNumber)));
                    return;
                }

                audit.Register(Audit.Event(AuditEventType.Ticket_FromSalesOrder, sender, x.originOrder.Ticket.GlobalId)
                    .Text(Res.Msg.MSG_CREATE_PENDING_SALES_ORDER, x.originOrder.SerialNumber, Audit.String(x.pending.SerialNumber)));
            });

            var receivedInternalOrders = string.Join(", ", 
                @params.SalesOrders.Select(x => x.SerialNumber.ToString()).ToArray());

            // The message shows only the first 15 characters plus "...", while Details keeps the
            // whole list. For example, "A-1, A-2, A-3, A-4" (18 characters) shows as "A-1, A-2,
            // A-3, ...".
            audit.Register(Audit.Event(AuditEventType.DeliveryNote_CreateFromSalesOrder, sender, ticket.GlobalId)
                .Text(Res.Msg.MSG_DELIVERY_NOTE_CREATED_FROM_SALES_ORDER, Audit.String(note), Audit.String(ticket),
                    receivedInternalOrders.Length > 15 ? receivedInternalOrders.Substring(0, 15) + "..." : receivedInternalOrders)
                .Details(Res.Msg.MSG_RECEIVED_SALES_ORDERS, receivedInternalOrders)
            );

            return note;
        }

        /// <summary>
        /// Training series are for trainee users only, and the other series for the rest.
        /// </summary>
        private void EnsureCanHandleSeries(User user, params string[] serieNames)
        {
            // Repeated names are checked once, and names the repository does not find are skipped,
            // so an unknown series passes. For each found series, the training flag must equal the
            // user's trainee flag, or Require gets a false condition naming both.
            foreach (var serie in serieNames.Distinct().Select(serieRepository.FindByName).Where(x => x != null))
                CALVILIO.Common.DBC.Check.Require(serie.IsForTraining == user.IsTrainee, string.Format("El usuario {0} no puede usar la serie {1}", user.Name, serie.Name));
        }
    }
}
