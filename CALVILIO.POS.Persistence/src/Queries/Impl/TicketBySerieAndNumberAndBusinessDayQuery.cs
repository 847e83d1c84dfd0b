/*
 * Builds NHibernate criteria that match tickets by collect-detail serial number, serie name and
 * profile, all by equality, so set all three properties before calling ToDetachedCriteria.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Ordering;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Queries.Impl
{
	public class TicketBySerieAndNumberAndBusinessDayQuery : INHQuery
	{
		public string SerieName { get; set; }
		public int Number { get; set; }
		public InvoiceProfile Profile { get; set; }

		public virtual DetachedCriteria ToDetachedCriteria()
		{
			// DistinctRootEntity keeps each ticket once if joined rows repeat it.
			return DetachedCriteria.For<Ticket>()
				.Add(
					Restrictions.Conjunction()
						.Add(Restrictions.Eq("CollectDetails.SerialNumber.Number", Number))
						.Add(Restrictions.Eq("CollectDetails.SerialNumber.SerieName", SerieName))
						.Add(Restrictions.Eq("Profile", Profile))
				)
				.SetResultTransformer(Transformers.DistinctRootEntity);
		}
	}
}
