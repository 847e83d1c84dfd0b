/*
 * Lets a query object build an NHibernate detached criteria for later execution.
 */
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Queries
{
	public interface INHQuery
	{
		DetachedCriteria ToDetachedCriteria();
	}
}
