/*
 * Field-less request flagged IsBlocking; only the inherited sender and out-of-band fields travel.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage(IsBlocking = true)]
	public class ForceGStockUploadRequest : AbstractMessage {
		public ForceGStockUploadRequest() { }
	}
}
