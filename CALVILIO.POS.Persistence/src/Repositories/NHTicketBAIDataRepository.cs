/*
 * Picks the pending or transiently failed TicketBAI submission with the lowest Id, so waiting
 * records are taken in Id order; returns null when none is waiting.
 */
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHTicketBAIDataRepository : ITicketBAIDataRepository
    {
        public TicketBAIData GetNextToSend()
        {
            return UnitOfWork.CurrentSession.Query<TicketBAIData>()
                .Where(x => x.Status == TicketBAIDataSubmissionStatus.Pending || x.Status == TicketBAIDataSubmissionStatus.TransientError)
                .OrderBy(x => x.Id).Take(1).SingleOrDefault();
        }
    }
}
