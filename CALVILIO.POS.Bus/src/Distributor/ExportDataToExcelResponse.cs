/*
 * Holds Excel file contents as raw bytes: a zero-length array, not null, until filled.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Distributor {
	[TypeScriptMessage]
	public class ExportDataToExcelResponse : AbstractMessage {
		public ExportDataToExcelResponse() {
			ExcelBytes = new byte[0];
		}
		public byte[] ExcelBytes { get; set; }
	}
}
