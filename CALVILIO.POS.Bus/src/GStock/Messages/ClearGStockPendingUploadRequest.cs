/*
 * Blocking request naming one pending upload by Id; Id has no explicit default, so it is 0 when
 * unset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage(IsBlocking = true)]
	public class ClearGStockPendingUploadRequest : AbstractMessage {
		public ClearGStockPendingUploadRequest() { }
		public int Id { get; set; }
	}
}
