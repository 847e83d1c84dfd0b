/*
 * Persists sales order drafts: basic save, delete and lookups go through an inner NHRepository,
 * while deletion and lookup by ticket work on the current unit-of-work session directly.
 */
using System.Linq;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSalesOrderDraftRepository : ISalesOrderDraftRepository {
    private readonly NHRepository<SalesOrderDraft> innerRepository = new();

    public void Save(SalesOrderDraft entity) => innerRepository.Save(entity);
    public void Delete(SalesOrderDraft entity) => innerRepository.Delete(entity);
    public SalesOrderDraft FindById(int id) => innerRepository.Get(id);
    public IList<SalesOrderDraft> FindAll() => innerRepository.FindAll();

    /// <summary>
    /// Deletes every draft row for the ticket with one SQL statement, without loading the drafts as
    /// entities first.
    /// </summary>
    public void DeleteByTicket(Ticket ticket) {
        UnitOfWork.CurrentSession.CreateSQLQuery(@"
				delete from SalesOrderDraft
				where TicketId = :id
				")
                  .SetParameter("id", ticket.Id)
                  .ExecuteUpdate();
    }

    /// <summary>
    /// Expects at most one draft per ticket; a second match makes SingleOrDefault throw.
    /// </summary>
    public SalesOrderDraft FindByTicketId(int ticketId) {
        return UnitOfWork.CurrentSession.Query<SalesOrderDraft>()
                         .SingleOrDefault(x => x.Ticket.Id == ticketId);
    }
}
