/*
 * Field-less, non-blocking TypeScript-marked request for the pending upload list.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage]
	public class GetGStockPendingUploadsRequest : AbstractMessage {
		public GetGStockPendingUploadsRequest() { }
	}
}
