/*
 * Stores and looks up the comms record tied to a workplace in the current session.
 */
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using System.Linq;
using NHibernate;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHHubClientCommsRepository : IHubClientCommsRepository
    {
		public HubClientComms GetByWorkplace(Workplace workplace)
		{
			// SingleOrDefault returns null when the workplace has no record and throws if it has
			// several.
			return
				UnitOfWork.CurrentSession.QueryOver<HubClientComms>()
				.Where(x => x.Workplace == workplace)
				.SingleOrDefault();
		}

		public void Add(HubClientComms comms)
		{
			UnitOfWork.CurrentSession.Save(comms);
		}
	}
}
