/*
 * Empty TypeScript-marked reply; only the base sender and out-of-band fields travel.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage]
	public class ClearGStockPendingUploadResponse : AbstractMessage {
		public ClearGStockPendingUploadResponse() { }
	}
}
