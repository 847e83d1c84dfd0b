/*
 * Fetches a named query from the current unit-of-work session and applies SetMinTimeout(150)
 * before returning it.
 */
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class QueryProvider : IQueryProvider
	{
		public IQuery GetNamedQuery(string name)
		{
			return UnitOfWork.CurrentSession.GetNamedQuery(name).SetMinTimeout(150);
		}
	}
}
