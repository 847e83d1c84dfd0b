/*
 * Saves and reads POS close-outs directly on the current unit-of-work session. The range query and
 * the system close-out query build criteria that reach the workplace through the Pos, Group and
 * Workplace associations.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHPosCloseOutRepository : IPosCloseOutRepository
	{
		public void Add(PosCloseOut closeOut)
		{
			UnitOfWork.CurrentSession.Save(closeOut);
		}

		public PosCloseOut FindById(int id)
		{
			return UnitOfWork.CurrentSession.Get<PosCloseOut>(id);
		}

		public IEnumerable<PosCloseOut> GetBetweenBusinessDays(DateTime fromBusinessDay, DateTime toBusinessDate, int[] workplaceIds)
		{
			// BusinessDay must fall between midnight of fromBusinessDay and 23:59:59 of
			// toBusinessDate. A null workplaceIds skips the workplace join altogether, while any
			// array, even an empty one, is applied as an IN restriction.
			var criteria = DetachedCriteria.For<PosCloseOut>()
				.Add(Restrictions.Between("BusinessDay", fromBusinessDay.Date, toBusinessDate.Date.AddDays(1).AddSeconds(-1)));

			// Si viene alguno hay que filtrar
			if (workplaceIds != null)
			{
				criteria.CreateCriteria("Pos")
				.CreateCriteria("Group")
				.CreateCriteria("Workplace")
				.Add(Restrictions.In("Id", workplaceIds));
			}
			return criteria.GetExecutableCriteria(UnitOfWork.CurrentSession).List<PosCloseOut>();
		}

		public System.Collections.Generic.IEnumerable<PosCloseOut> GetBySystemCloseOut(SystemCloseOut systemCloseOut)
		{
			// Returns only close-outs that opened at or after the system close-out's OpenDate and
			// closed at or before its CloseDate, on POS of the same workplace.
			var criteria = DetachedCriteria.For<PosCloseOut>()
				.Add(Restrictions.And(Restrictions.Ge("OpenDate", systemCloseOut.OpenDate), Restrictions.Le("CloseDate", systemCloseOut.CloseDate)))
				.CreateCriteria("Pos").CreateCriteria("Group").CreateCriteria("Workplace")
				.Add(Restrictions.Eq("Id", systemCloseOut.Workplace.Id));

			return criteria.GetExecutableCriteria(UnitOfWork.CurrentSession).List<PosCloseOut>();
		}
	}
}
