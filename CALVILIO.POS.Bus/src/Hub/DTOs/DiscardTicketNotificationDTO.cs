/*
 * Notice naming a ticket by global Guid for one workplace and date, with a long Id; defaults are
 * 0, Guid.Empty and DateTime.MinValue.
 */
using System;
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class DiscardTicketNotificationDTO {
		public DiscardTicketNotificationDTO() {
			Id = 0;
			TicketGlobalId = Guid.Empty;
			WorkplaceId = 0;
			Date = DateTime.MinValue;
		}
		public long Id { get; set; }
		public Guid TicketGlobalId { get; set; }
		public int WorkplaceId { get; set; }
		public DateTime Date { get; set; }
	}
}
