/*
 * Blocking TypeScript-marked request carrying an Excel file as raw bytes, starting as an empty
 * array rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Distributor {
	[TypeScriptMessage(IsBlocking = true)]
	public class ImportDataFromExcelRequest : AbstractMessage {
		public ImportDataFromExcelRequest() {
			ExcelContent = new byte[0];
		}
		public byte[] ExcelContent { get; set; }
	}
}
