/*
 * Empty TypeScript-marked reply with no fields beyond the base message.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Hub.Messages {
	[TypeScriptMessage]
	public class SendWorkPlaceUpdateResponse : AbstractMessage {
		public SendWorkPlaceUpdateResponse() { }
	}
}
