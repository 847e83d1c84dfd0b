/*
 * Field-less request flagged IsBlocking; nothing travels beyond the base fields.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Distributor {
	[TypeScriptMessage(IsBlocking = true)]
	public class ExportDataToExcelRequest : AbstractMessage {
		public ExportDataToExcelRequest() {
		}
	}
}
