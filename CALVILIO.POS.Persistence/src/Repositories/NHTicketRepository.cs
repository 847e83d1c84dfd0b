/*
 * Loads, saves and lists restaurant tickets, choosing per call between row locks for modification
 * and plain reads. Lookups by numeric id or GlobalId throw TicketNotFoundException when the ticket
 * is missing. Lookups for modification also reject a ticket that is blocked by another POS's
 * payment operation. Open tickets are those with no FrozenDate and come back either as entities or
 * as OpenTicket summaries built from raw SQL. Creating a ticket needs an opened business day,
 * locks the location's open tickets and renumbers friendly names before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHTicketRepository : ITicketRepository
    {
        private readonly ITicketFactory ticketFactory;
        /// <summary>
        /// Used only for Save and Delete; reads go straight to the session.
        /// </summary>
        private readonly NHRepository<Ticket> innerRepository = new NHRepository<Ticket>();

        public NHTicketRepository(ITicketFactory ticketFactory)
        {
            this.ticketFactory = ticketFactory;
        }

        /// <summary>
        /// Passes the ticket through when no requester is given, when nothing blocks it, or when
        /// the requester is the blocker; with blocker POS 3, requester 3 passes and requester 5
        /// throws with POS 3's id and name.
        /// </summary>
        private Ticket EnsureCanBeRequestedByPos(Ticket ticket, int? requesterPosId)
        {
            if (requesterPosId == null)
                return ticket;

            if (Equals(ticket.BlockerPos, PosBase.Null) || ticket.BlockerPos.Id == requesterPosId)
                return ticket;

            throw new DomainException(
                Localize.Text(Res.Msg.MSG_CANNOT_LOAD_TICKET_BECAUSE_ITS_BLOCKED_BY_A_PAYMENT_OPERATION_IN_OTHER_POS,
                    ticket.BlockerPos.Id, ticket.BlockerPos.Name));
        }

        #region Public methods

        #region View methods

        /// <summary>
        /// Gets a ticket by its id and places a lock in DB for modifying it
        /// </summary>
        /// <param name="id">Id of the ticket we are looking for</param>
        /// <param name="requesterPosId">Id of the pos that is making the request</param>
        /// <returns>Ticket</returns>
        /// <exception cref="DomainException">Thrown when the ticket is being modified in other POS</exception>
        public Ticket GetForModification(int id, int? requesterPosId)
        {
            // The upgrade lock is taken before the blocker check, so the check runs against a row
            // already locked for this transaction.
            return EnsureCanBeRequestedByPos(Get(id, NHibernate.LockMode.Upgrade), requesterPosId);
        }

        /// <summary>
        /// Gets a ticket by its id and places a lock in DB for modifying it
        /// </summary>
        /// <param name="globalId">GlobalId of the ticket we are looking for</param>
        /// <param name="requesterPosId">Id of the pos that is making the request</param>
        /// <returns>Ticket</returns>
        /// <exception cref="DomainException">Thrown when the ticket is being modified in other POS</exception>
        public Ticket GetForModification(Guid globalId, int? requesterPosId)
        {
            return EnsureCanBeRequestedByPos(Get(globalId, NHibernate.LockMode.Upgrade), requesterPosId);
        }

        /// <summary>
        /// No lock and no blocker check, so any POS can read a ticket that another POS is paying.
        /// </summary>
        public Ticket GetForReadOnly(int id)
        {
            return Get(id, NHibernate.LockMode.None);
        }

        public Ticket GetForReadOnly(Guid globalId)
        {
            return Get(globalId, NHibernate.LockMode.None);
        }

        #endregion View methods

        public void Delete(Ticket entity)
        {
            innerRepository.Delete(entity);
        }

        /// <summary>
        /// lockTickets puts an upgrade lock on every matched row, and DistinctRootEntity drops the
        /// duplicate roots that joined collections can produce.
        /// </summary>
        public IList<Ticket> FindOpenedInLocation(int saleCenterId, string saleLocationName, bool lockTickets)
        {
            return UnitOfWork.CurrentSession.QueryOver<Ticket>()
                .Where(x => x.Location.SaleCenterId == saleCenterId && x.Location.SaleLocationName == saleLocationName && x.FrozenDate == null)
                .SetLockMode(lockTickets ? NHibernate.LockMode.Upgrade : NHibernate.LockMode.None)
                .TransformUsing(Transformers.DistinctRootEntity)
                .List();
        }

        public IEnumerable<Ticket> FindOpenedTickets(bool lockTickets)
        {
            return UnitOfWork.CurrentSession.QueryOver<Ticket>()
                .Where(x => x.FrozenDate == null)
                .SetLockMode(lockTickets ? NHibernate.LockMode.Upgrade : NHibernate.LockMode.None)
                .TransformUsing(Transformers.DistinctRootEntity)
                .List<Ticket>();
        }

        public IList<OpenTicket> FindOpened()
        {
            // Takes the OpenTicket constructor with the most parameters, and
            // AliasToBeanConstructor fills it by position, so its parameter order must follow the
            // select list below.
            var constructor = typeof (OpenTicket).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

            // Payments sums paid minus change per ticket, and PendingAmount subtracts that sum
            // from Net, counting a ticket with no payments as 0; for example Net 50 with 25 paid
            // and 5 change gives 30. HasPrepayments is 1 whenever any payment row exists.
            var res = UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Payments as(
	select 
		TicketId, 
		sum(PaidAmount - ChangeAmount) as Amount
	from DocumentPayment
	where TicketId is not null
	group by TicketId
)

select 
	t.Id,
	t.SaleCenterId,
	t.SaleCenterName,
	t.SaleLocationName,
	t.FriendlyName,
	t.TableCompanions,
	t.CreationDate,
	opener.Name as OpenerUser,
	curr.Name as CurrentUser,
	blockerPos.Name as BlockerPos,
	t.PrintCount,
	t.Net,
	t.Net - isnull(ps.Amount,0) as PendingAmount,
	t.CustomerFiscalName,
	t.PreparationsReady,
	convert(bit, case when ps.Amount is null then 0 else 1 end) as HasPrepayments,
	t.GlobalId
from Ticket t
inner join [User] as opener
	on t.OpenerUserId = opener.Id
left join [User] as curr
	on t.CurrentUserId = curr.Id
left join Payments as ps
	on t.Id = ps.TicketId
left join Pos as blockerPos
	on t.BlockerPosId = blockerPos.Id
where 
	t.FrozenDate is null
")
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .List<OpenTicket>();

            return res;
        }

        /// <summary>
        /// Save de la entidad que recibe como parámetro en la base de datos.
        /// </summary>
        /// <param name="entity">Entidad que se desea guardar en la base de datos.</param>
        public void Save(Ticket entity)
        {
            innerRepository.Save(entity);
        }

        private static Ticket Get(int id, NHibernate.LockMode lockMode)
        {
            // The session read takes the requested lock, and a missing ticket becomes
            // TicketNotFoundException instead of null.
            var ticket = UnitOfWork.CurrentSession.Get<Ticket>(id, lockMode);
            if (ticket == null)
                throw new TicketNotFoundException(id);

            return ticket;
        }

        /// <summary>
        /// Gets a ticket by its GlobalId
        /// Should be use only with LockModes Upgrade or None
        /// </summary>
        /// <param name="globalId">GlobalId of the ticket</param>
        /// <param name="lockMode">Lock that places the request in order to obtain the ticket</param>
        /// <returns>Ticket with the given id</returns>
        /// <exception cref="TicketNotFoundException">Throws if ticket with the given globalId is not found</exception>
        private static Ticket Get(Guid globalId, NHibernate.LockMode lockMode)
        {
            Check.Require(Equals(lockMode, NHibernate.LockMode.Upgrade) || Equals(lockMode, NHibernate.LockMode.None), "El modo de bloqueo debe ser Upgrade o None");

            var query = UnitOfWork.CurrentSession.QueryOver<Ticket>().Where(x => x.GlobalId == globalId);
            // Only Upgrade and None are handled here; the precondition above rejects any other
            // mode before the query is built.
            query = Equals(lockMode, NHibernate.LockMode.Upgrade) ? query.Lock().Upgrade : query.Lock().None;

            // The query throws if more than one row shares the GlobalId.
            var ticket = query.SingleOrDefault();
            if(ticket == null)
                throw new TicketNotFoundException(globalId);

            return ticket;
        }
        
        /// <summary>
        /// Returns only open tickets whose price list comes from the given sale center,
        /// upgrade-locked on request, without a distinct-root transform.
        /// </summary>
        public IList<Ticket> FindOpenedUsingPriceListFrom(int saleCenterId, bool lockTickets)
        {
            var openedTickets = UnitOfWork.CurrentSession.QueryOver<Ticket>()
                .Where(x => x.FrozenDate == null && x.UsePriceList == UsePriceList.FromSaleCenter && x.Location.SaleCenterId == saleCenterId)
                .SetLockMode(lockTickets ? NHibernate.LockMode.Upgrade : NHibernate.LockMode.None)
                .List();

            return openedTickets;
        }
        public Ticket CreateNewTicket(TicketLocation location, User user, PosBase pos)
        {
            // The new ticket takes its business day from the POS, so a POS whose day is not opened
            // cannot create one.
            if (!pos.IsDayOpened)
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_TICKET_CANNOT_BE_CREATED_FOR_POS_WITHOUT_BUSINESS_DAY, pos.Id));

            // Locks the location's open tickets so that their friendly names cannot change under
            // this transaction while the new name is chosen.
            var openedTickets = FindOpenedInLocation(location.SaleCenterId, location.SaleLocationName, true).ToArray();
            var newTicket = ticketFactory.CreateFor(location, pos, user, pos.GetBusinessDay());
            // The new ticket must come last, as AssignFriendlyNames requires, and renaming may
            // also change an existing ticket.
            AssignFriendlyNames(openedTickets.Concat(newTicket.AsArray()).ToArray());
            Save(newTicket);
            return newTicket;
        }

        #endregion

        #region Internal logic

        public static void AssignFriendlyNames(Ticket[] tickets)
        {
            Check.Require(tickets != null && tickets.Any(), "Al menos debo asignar el nombre algún ticket");
            // The last ticket must be new, with Id 0 and an empty name; it is the only one that
            // receives a number beyond the two-ticket case.
            Check.Require(tickets.Last().Id == 0 && tickets.Last().FriendlyName == string.Empty, "El último ticket debe ser nuevo y sin friendlyname");

            // Names with any non-digit, such as a custom label, drop out; an empty name matches,
            // so the new ticket always stays in the list.
            tickets = tickets.Where(x => Regex.IsMatch(x.FriendlyName, @"^\d*$")).ToArray();
            // A lone remaining ticket is the new one itself, which keeps its empty name.
            if (tickets.Length == 1)
                return;

            // Empty names become null and sort first, so Last gives the highest number; names 1, 3
            // and an empty one give 3.
            var newTicketTargetFriendlyName = tickets
                .Select(x => x.FriendlyName.Length != 0 ? int.Parse(x.FriendlyName) : (int?)null)
                .OrderBy(x => x).Last();

            // With no numbered ticket, one unnamed existing ticket and the new one become 1 and 2,
            // and with more the new one alone gets 1; otherwise the new ticket gets the highest
            // plus one, so 3 gives 4.
            if (!newTicketTargetFriendlyName.HasValue)
            {
                if (tickets.Length == 2)
                {
                    tickets[0].SetFriendlyName("1");
                    tickets[1].SetFriendlyName("2");
                }
                else
                    tickets.Last().SetFriendlyName("1");
            }
            else
                tickets.Last().SetFriendlyName((newTicketTargetFriendlyName + 1).ToString());
        }

        #endregion
    }
}
