/*
 * Single validity flag for the password check; it starts false, so a response left unset reads as
 * rejected.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Distributor {
	[TypeScriptMessage]
	public class ValidatePasswordForDistributorToolsResponse : AbstractMessage {
		public ValidatePasswordForDistributorToolsResponse() {
			IsValid = false;
		}
		public bool IsValid { get; set; }
	}
}
