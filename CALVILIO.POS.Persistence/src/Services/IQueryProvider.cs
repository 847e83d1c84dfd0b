/*
 * Hands out an NHibernate query looked up by its name.
 */
using NHibernate;

namespace CALVILIO.POS.Persistence.Services
{
	public interface IQueryProvider
	{
		IQuery GetNamedQuery(string name);
	}
}
