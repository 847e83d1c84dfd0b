/*
 * Saves cancellations and finds the cancellation for a ticket, loading its item in the same query.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHCancellationRepository : ICancellationRepository
	{
		public void Add(Cancellation cancellation)
		{
			UnitOfWork.CurrentSession.Save(cancellation);
		}

		public Cancellation FindByTicketId(int ticketId)
		{
			// The fetch join fills Item in one round trip; UniqueResult gives null for no match
			// and throws if several cancellations share the ticket.
			return UnitOfWork.CurrentSession.CreateQuery(@"
				select c
				from Cancellation c inner join fetch c.Item i
				where i.TicketId = :itemId")
				.SetParameter("itemId", ticketId)
				.UniqueResult<Cancellation>();
		}
	}
}
