/*
 * Adds and fetches the comms record of a workplace, the fetch taking a write lock.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using System.Linq;
using NHibernate;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary> 
	/// Repositorio de HubComms
	/// </summary>
    public class NHHubCommsRepository : IHubCommsRepository
    {
		public void Add(HubComms comms)
		{
			UnitOfWork.CurrentSession.Save(comms);
		}

		public HubComms FindByWorkplace(Workplace workplace)
		{
			// Lock().Upgrade locks the row for update until the transaction ends, so concurrent
			// callers wait; a missing record yields null.
			return
				UnitOfWork.CurrentSession.QueryOver<HubComms>()
				.Where(x => x.Workplace == workplace)
				.Lock().Upgrade
				.SingleOrDefault();
		}
	}
}
