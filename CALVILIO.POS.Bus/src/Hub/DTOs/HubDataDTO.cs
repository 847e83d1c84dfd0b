/*
 * Data package: XML content with its id and version, discard-ticket notifications starting as an
 * empty array, and an ApplyUpdate flag defaulting to false.
 */
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class HubDataDTO {
		public HubDataDTO() {
			Id = "";
			XmlContent = "";
			Version = "";
			ApplyUpdate = false;
			Notifications = [];
		}
		public string Id { get; set; }
		public string XmlContent { get; set; }
		public string Version { get; set; }
		public DiscardTicketNotificationDTO[] Notifications { get; set; }
		public bool ApplyUpdate { get; set; }
	}
}
