/*
 * Stores per-workplace ticket discard notifications and hands them out in pages. Extract treats
 * lastDownloadedNotificationId as an acknowledgement: it first deletes that workplace's rows up to
 * and including that Id, then reads what remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.Common.System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class HubDiscardTicketNotifications : IDiscardTicketNotifications
	{
		public void Add(int workplaceId, Guid ticketGlobalId)
		{
			UnitOfWork.CurrentSession.Save(
				new DiscardTicketNotificationDTO()
				{
					WorkplaceId = workplaceId,
					TicketGlobalId = ticketGlobalId,
					Date = SystemTime.NowTruncToSeconds()
				});
		}

		public IEnumerable<DiscardTicketNotificationDTO> Extract(int workplaceId, long lastDownloadedNotificationId)
		{
			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				delete from DiscardTicketNotification 
				where WorkplaceId = :workplaceId and Id <= :lastDownloadedNotificationId")
				.SetParameter("workplaceId", workplaceId)
				.SetParameter("lastDownloadedNotificationId", lastDownloadedNotificationId)
				.ExecuteUpdate();

			// At most 100 rows per call, lowest Id first; for example, with a last Id of 57, that
			// workplace's rows up to 57 are deleted and up to 100 rows with higher Ids are
			// returned.
			return UnitOfWork.CurrentSession.Query<DiscardTicketNotificationDTO>()
				.Where(x => x.WorkplaceId == workplaceId)
				.OrderBy(x => x.Id)
				.Take(100)
				.ToList();
		}
	}
}
