/*
 * Reads all time frames, or replaces the whole stored set with a new list.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHTimeFrameRepository : ITimeFrameRepository
	{
		public IList<TimeFrame> GetAll()
		{
			return UnitOfWork.CurrentSession.QueryOver<TimeFrame>().List();
		}

		public void SetAll(IList<TimeFrame> frames)
		{
			UnitOfWork.CurrentSession.Delete("from TimeFrame");
			// NHibernate issues inserts before deletes at flush, so flushing here sends the
			// deletes first.
			UnitOfWork.CurrentSession.Flush();

			foreach (var frame in frames)
				UnitOfWork.CurrentSession.Save(frame);
		}
	}
}
