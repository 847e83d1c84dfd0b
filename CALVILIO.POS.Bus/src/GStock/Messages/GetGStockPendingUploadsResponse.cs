/*
 * Holds pending uploads as GStockPendingUploadDTO rows; the array starts empty, not null, from
 * construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.GStock.DTOs;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage]
	public class GetGStockPendingUploadsResponse : AbstractMessage {
		public GetGStockPendingUploadsResponse() {
			Uploads = [];
		}
		public GStockPendingUploadDTO[] Uploads { get; set; }
	}
}
