/*
 * Applies discard-ticket notifications to the local database and records how far it has got. For
 * each notified ticket, Discard freezes its sales orders, delivery notes and payments. It then
 * stores the highest notification Id, which GetLastDownloadedNotificationId reads back for the
 * next download. All queries run on the current UnitOfWork session.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class DiscardTicketNotificationProcessor : IDiscardTicketNotificationProcessor
	{
		public long GetLastDownloadedNotificationId()
		{
			// Reads the stored position, where a null Id reads as 0.
			var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"select coalesce(Id, 0) from LastDiscardTicketNotification");
			return query.UniqueResult<long>();
		}

		public void Discard(IEnumerable<DiscardTicketNotificationDTO> notifications)
		{
			foreach (var notification in notifications)
			{
				DiscardTicket(notification.TicketGlobalId);
			}
			UpdateLastNotification(notifications);
		}
		
		private void DiscardTicket(Guid ticketGlobalId)
		{
			// Each update touches only rows that are not yet frozen, so applying the same
			// notification twice keeps the first freeze date.
			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				update SalesOrder set FrozenDate = getdate()
				where TicketId in (select Id from Ticket where GlobalId = :globalId) 
                  and FrozenDate is null")
                .SetParameter("globalId", ticketGlobalId)
				.ExecuteUpdate();

			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				update DeliveryNote set FrozenDate = getdate()
				where TicketId in (select Id from Ticket where GlobalId = :globalId)
                  and FrozenDate is null")
				.SetParameter("globalId", ticketGlobalId)
				.ExecuteUpdate();

			UnitOfWork.CurrentSession.CreateSQLQuery(@"
				update Ticket set PaymentsFrozenDate = getdate()
				where GlobalId = :globalId and PaymentsFrozenDate is null")
				.SetParameter("globalId", ticketGlobalId)
				.ExecuteUpdate();
		}

		private static void UpdateLastNotification(IEnumerable<DiscardTicketNotificationDTO> notifications)
		{
			// The highest Id in the batch becomes the stored position. The update has no filter,
			// so it overwrites every row of the table.
			var lastNotificationId = notifications.MaxOrDefault(x => x.Id);
			UnitOfWork.CurrentSession.CreateSQLQuery("update LastDiscardTicketNotification set Id = :lastNotificationId")
				.SetParameter("lastNotificationId", lastNotificationId)
				.ExecuteUpdate();
		}
	}
}
