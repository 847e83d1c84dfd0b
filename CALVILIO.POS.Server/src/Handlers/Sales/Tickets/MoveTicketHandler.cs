/*
 * Moves or joins one ticket into another inside a single transaction. The source ticket's content
 * goes either into an existing target ticket or into a newly created one at the requested
 * location, and the source is then deleted. Sales order drafts and delivery note drafts attached
 * to the source are handed over to the target or dropped. An audit event records the operation,
 * and the updated target is returned as a DTO. The session is flushed at three points so each
 * stage is written before the next queries or deletions run.
 */
using System.Web;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class MoveTicketHandler : AbstractMessageHandler<MoveTicketRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<TicketLocationDTO, TicketLocation> locationMapper;
        private readonly IMapper<Ticket, TicketDTO> ticketMapper;
        private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
        private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;

        public MoveTicketHandler(ITicketRepository ticketRepository, IAuditEventDAO auditory, IUserRepository userRepository, IPosRepository posRepository, IMapper<TicketLocationDTO, TicketLocation> locationMapper, IMapper<Ticket, TicketDTO> ticketMapper, ISalesOrderDraftRepository salesOrderDraftRepository, IDeliveryNoteDraftRepository deliveryNoteDraftRepository)
        {
            this.ticketRepository = ticketRepository;
            this.locationMapper = locationMapper;
            this.ticketMapper = ticketMapper;
            this.salesOrderDraftRepository = salesOrderDraftRepository;
            this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(MoveTicketRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                User user = userRepository.FindById(message.Sender.UserId.Value);
                PosBase pos = posRepository.FindById(message.Sender.PosId.Value);
                Ticket source = ticketRepository.GetForModification(message.SourceTicketId, message.Sender.PosId);
                // A missing target location, or one whose SaleCenterId is 0, gives a default
                // TicketLocation instead of a mapped one; the location is only used when a new
                // target ticket has to be created.
                TicketLocation targetLocation = message.TargetLocation == null || message.TargetLocation.SaleCenterId == 0 ? new TicketLocation() : locationMapper.Map(message.TargetLocation);
                // Copied now because the source is deleted further down and the audit event still
                // needs its GlobalId.
                System.Guid sourceGlobalId = source.GlobalId;
                Ticket target = message.TargetTicketId.HasValue
                    ? ticketRepository.GetForModification(message.TargetTicketId.Value, message.Sender.PosId)
                    : ticketRepository.CreateNewTicket(targetLocation, user, pos);
                // Read before JoinTo, so the choice between the join and move audit entries
                // depends on the target's state before the join.
                bool wasInUse = target.IsInUse;
                source.JoinTo(target, message.KeepPrices, pos, user);
                // Writes the join's changes, including a newly created target, before the draft
                // lookups query by ticket id.
                Flush();
                UpdateSalesOrderDraft(source, target);
                UpdateDeliveryNoteDraft(source, target);
                Flush();
                // The drafts have already been moved off the source and flushed, so the source can
                // now be marked deleted and removed.
                source.Deleted();
                ticketRepository.Delete(source);
                if (wasInUse)
                {
                    auditory.Register(Audit.Event(AuditEventType.Ticket_Join, message, target.GlobalId, sourceGlobalId).Text(Res.Msg.MSG_TICKET_JOINED, Audit.String(source), Audit.String(target)));
                }
                else
                {
                    auditory.Register(Audit.Event(AuditEventType.Ticket_Move, message, target.GlobalId, sourceGlobalId).Text(Res.Msg.MSG_TICKET_MOVED, Audit.String(source), Audit.String(target.Location)));
                }
                Flush();
                MoveTicketResponse response = new MoveTicketResponse();
                // The response is mapped before the commit; if mapping throws, the transaction is
                // disposed without being committed.
                response.Ticket = ticketMapper.Map(target);
                tx.Commit();
                return response;
            }
        }

        /// <summary>
        /// If the source ticket has a delivery note draft, that draft is deleted when the target
        /// already has one, so the target keeps its own; otherwise it is reassigned to the target.
        /// With no source draft, nothing happens.
        /// </summary>
        private void UpdateDeliveryNoteDraft(Ticket source, Ticket target)
        {
            deliveryNoteDraftRepository.FindByTicketId(source.Id).ToMaybe().Apply(sourceDraft =>
            {
                if (deliveryNoteDraftRepository.FindByTicketId(target.Id) != null)
                {
                    deliveryNoteDraftRepository.Delete(sourceDraft);
                }
                else
                {
                    sourceDraft.ChangeTicketTo(target);
                }
            });
        }

        /// <summary>
        /// Uses the same rule for sales order drafts: an existing draft on the target wins and the
        /// source's draft is deleted, otherwise the source draft moves to the target.
        /// </summary>
        private void UpdateSalesOrderDraft(Ticket source, Ticket target)
        {
            salesOrderDraftRepository.FindByTicketId(source.Id).ToMaybe().Apply(sourceDraft =>
            {
                if (salesOrderDraftRepository.FindByTicketId(target.Id) != null)
                {
                    salesOrderDraftRepository.Delete(sourceDraft);
                }
                else
                {
                    sourceDraft.ChangeTicketTo(target);
                }
            });
        }

        /// <summary>
        /// Protected and virtual, so a subclass can change how the current session is flushed at
        /// the three points in Handle.
        /// </summary>
        protected virtual void Flush()
        {
            UnitOfWork.CurrentSession.Flush();
        }
    }
}
