/*
 * Blocking request carrying a From and To date range; both ends default to DateTime.MinValue, so
 * an unset range is a single minimum date.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;
namespace CALVILIO.POS.Bus.GStock.Messages {
	[TypeScriptMessage(IsBlocking = true)]
	public class AddGStockUploadsRequest : AbstractMessage {
		public AddGStockUploadsRequest() {
			From = DateTime.MinValue;
			To = DateTime.MinValue;
		}
		public DateTime From { get; set; }
		public DateTime To { get; set; }
	}
}
