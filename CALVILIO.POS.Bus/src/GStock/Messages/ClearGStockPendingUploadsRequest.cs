/*
 * Blocking, field-less request; unlike the single-item variant it names no Id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage(IsBlocking = true)]
	public class ClearGStockPendingUploadsRequest : AbstractMessage {
		public ClearGStockPendingUploadsRequest() { }
	}
}
