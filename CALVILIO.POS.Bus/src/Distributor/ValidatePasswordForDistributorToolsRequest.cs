/*
 * Blocking TypeScript-marked request carrying one password string, which starts empty rather than
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Distributor {
	[TypeScriptMessage(IsBlocking = true)]
	public class ValidatePasswordForDistributorToolsRequest : AbstractMessage {
		public ValidatePasswordForDistributorToolsRequest() {
			Password = string.Empty;
		}
		public string Password { get; set; }
	}
}
