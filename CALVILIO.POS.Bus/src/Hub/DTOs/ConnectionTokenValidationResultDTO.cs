/*
 * Token check result: IsValid starts false, so a default instance reads as rejected, with
 * workplace id 0 and empty name and XML.
 */
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class ConnectionTokenValidationResultDTO {
		public ConnectionTokenValidationResultDTO() {
			IsValid = false;
			WorkplaceId = 0;
			WorkplaceName = "";
			XmlContent = "";
		}
		public bool IsValid { get; set; }
		public int WorkplaceId { get; set; }
		public string WorkplaceName { get; set; }
		public string XmlContent { get; set; }
	}
}
