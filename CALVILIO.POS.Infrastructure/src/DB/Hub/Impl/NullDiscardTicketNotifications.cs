/*
 * Do-nothing notification store: Add discards its arguments, and Extract returns an empty sequence
 * whatever workplace or Id it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Hub.DTOs;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class NullDiscardTicketNotifications : IDiscardTicketNotifications
	{
		public void Add(int workplaceId, Guid ticketGlobalId)
		{
		}

		public IEnumerable<DiscardTicketNotificationDTO> Extract(int workplaceId, long lastDownloadedMessageId)
		{
			return Enumerable.Empty<DiscardTicketNotificationDTO>();
		}
	}
}
