/*
 * Implements IHubClientToHubMessage; sends a connection token, empty by default, and a license
 * type starting as WorkplaceLicenseType.Unknown.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Licensing;
namespace CALVILIO.POS.Bus.Hub.Messages {
	public class ValidateWorkplaceConnectionTokenRequest : AbstractMessage, IHubClientToHubMessage {
		public ValidateWorkplaceConnectionTokenRequest() {
			ConnectionToken = "";
			LicenseType = WorkplaceLicenseType.Unknown;
		}
		public string ConnectionToken { get; set; }
		public WorkplaceLicenseType LicenseType { get; set; }
	}
}
