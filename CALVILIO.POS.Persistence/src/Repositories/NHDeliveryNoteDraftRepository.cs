/*
 * Persists DeliveryNoteDraft entities, using a generic NHRepository for the basic operations. Two
 * ticket-keyed operations go straight to the current unit-of-work session instead.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHDeliveryNoteDraftRepository : IDeliveryNoteDraftRepository
    {
        public void Save(DeliveryNoteDraft entity)
        {
            this.innerRepository.Save(entity);
        }

        public void Delete(DeliveryNoteDraft entity)
        {
            this.innerRepository.Delete(entity);
        }

        public DeliveryNoteDraft FindById(int id)
        {
            return this.innerRepository.Get(id);
        }

        public IList<DeliveryNoteDraft> FindAll()
        {
            return this.innerRepository.FindAll();
        }

        /// <summary>
        /// Deletes every draft whose TicketId equals the ticket's Id in one SQL statement, without
        /// loading the drafts as entities; zero matching rows is not an error.
        /// </summary>
        public void DeleteByTicket(Ticket ticket)
        {

            UnitOfWork.CurrentSession.CreateSQLQuery(@"
				delete from DeliveryNoteDraft
				where TicketId = :id
				").SetParameter("id", ticket.Id).ExecuteUpdate();
        }

        public DeliveryNoteDraft FindByTicketId(int ticketId)
        {
            // Expects at most one draft per ticket: it returns null when there is none and fails
            // when there are several.
            return UnitOfWork.CurrentSession.Query<DeliveryNoteDraft>().SingleOrDefault(x => x.Ticket.Id == ticketId);
        }

        readonly NHRepository<DeliveryNoteDraft> innerRepository = new NHRepository<DeliveryNoteDraft>();
    }
}
