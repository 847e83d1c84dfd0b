/*
 * TypeScript-marked request targeting one workplace by id, with WorkplaceId 0 by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Hub.Messages {
	[TypeScriptMessage]
	public class SendWorkPlaceUpdateRequest : AbstractMessage {
		public SendWorkPlaceUpdateRequest() {
			WorkplaceId = 0;
		}
		public int WorkplaceId { get; set; }
	}
}
