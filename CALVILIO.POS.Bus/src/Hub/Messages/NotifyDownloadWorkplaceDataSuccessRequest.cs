/*
 * Implements IHubClientToHubMessage; identifies downloaded data by DataId and carries a
 * ConnectionToken, both empty by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
namespace CALVILIO.POS.Bus.Hub.Messages {
	public class NotifyDownloadWorkplaceDataSuccessRequest : AbstractMessage, IHubClientToHubMessage {
		public NotifyDownloadWorkplaceDataSuccessRequest() {
			this.DataId = "";
			this.ConnectionToken = "";
		}
		public string DataId { get; set; }
		public string ConnectionToken { get; set; }
	}
}
