/*
 * Implements IHubClientToHubMessage and carries a connection token, a license type that starts as
 * Unknown and one UploadMessageDTO created in the constructor, so Message starts non-null. It is
 * not TypeScript-marked.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common.Licensing;
namespace CALVILIO.POS.Bus.Hub.Messages {
	public class UploadWorkplaceDataRequest : AbstractMessage, IHubClientToHubMessage {
		public UploadWorkplaceDataRequest() {
			ConnectionToken = "";
			LicenseType = WorkplaceLicenseType.Unknown;
			Message = new UploadMessageDTO();
		}
		public string ConnectionToken { get; set; }
		public WorkplaceLicenseType LicenseType { get; set; }
		public UploadMessageDTO Message { get; set; }
	}
}
