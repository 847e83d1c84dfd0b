/*
 * Stores Zapper operations and fetches batches of at most 20 for background work. Deletion by
 * ticket or by business-day cutoff runs raw SQL, removing ZapperPayment rows before the
 * ZapperOperation rows they reference.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Zapper;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHZapperOperationRepository : IZapperOperationRepository
	{
		/// <summary>
		/// Returns null when no operation has this reference.
		/// </summary>
		public ZapperOperation GetByPosReference(string posReference)
		{
			return UnitOfWork.CurrentSession.QueryOver<ZapperOperation>()
				.Where(x => x.PosReference == posReference)
				.TransformUsing(Transformers.DistinctRootEntity)
				.SingleOrDefault();
		}

		public IEnumerable<ZapperOperation> GetPendingOperations()
		{
			Ticket ticket = null;

			// The inner join drops operations without a ticket, and the alias lets the filter keep
			// only tickets whose FrozenDate is null.
			return UnitOfWork.CurrentSession.QueryOver<ZapperOperation>()
				.Inner.JoinAlias(t => t.Ticket, () => ticket)
				.Fetch(x => x.Ticket.Lines).Lazy
				.Where(() => ticket.FrozenDate == null)
				.TransformUsing(Transformers.DistinctRootEntity)
				.Take(20)
				.List();
		}

		public IEnumerable<ZapperOperation> GetOperationsToSend()
		{
			ZapperPayment payment = null;

			// The join yields one row per unsent payment; DistinctRootEntity merges them after
			// Take(20) limits rows, so fewer than 20 operations may return.
			return UnitOfWork.CurrentSession.QueryOver<ZapperOperation>()
				.Inner
				.JoinAlias(zo => zo.Payments, () => payment)
				.Where(() => !payment.Sent)
				.TransformUsing(Transformers.DistinctRootEntity)
				.Take(20)
				.List();
		}

		/// <summary>
		/// Raw SQL bypasses the session, so operations already loaded in it are not updated.
		/// </summary>
		public void DeleteByTicket(Ticket ticket)
		{
			// Delete operation payments
			UnitOfWork.CurrentSession.CreateSQLQuery(
				@"
				delete from ZapperPayment
				where ZapperOperationId in (
					select Id from ZapperOperation 
					where TicketId = :ticketId
				)")
				.SetParameter("ticketId", ticket.Id)
				.ExecuteUpdate();

			// Delete operations
			UnitOfWork.CurrentSession.CreateSQLQuery(
				@"
				delete from ZapperOperation
				where TicketId = :ticketId")
				.SetParameter("ticketId", ticket.Id)
				.ExecuteUpdate();
		}

		/// <summary>
		/// Purges payments, then operations, for tickets whose BusinessDay is strictly earlier than
		/// the argument, with a 300-second timeout on each statement.
		/// </summary>
		public void DeleteBefore(System.DateTime businessDay)
		{
			// Delete operation payments
			UnitOfWork.CurrentSession.CreateSQLQuery(
				@"
				delete from ZapperPayment
				where ZapperOperationId in (select Id from ZapperOperation 
										where TicketId in (select Id from Ticket
															where BusinessDay < :businessDay))
				")
				.SetParameter("businessDay", businessDay)
				.SetTimeout(300)
				.ExecuteUpdate();

			// Delete operations
			UnitOfWork.CurrentSession.CreateSQLQuery(
				@"
				delete from ZapperOperation 
				where TicketId in (select Id from Ticket where BusinessDay < :businessDay)")
				.SetParameter("businessDay", businessDay)
				.SetTimeout(300)
				.ExecuteUpdate();
		}

		public void Add(ZapperOperation operation)
		{
			UnitOfWork.CurrentSession.Save(operation);
		}
	}
}
