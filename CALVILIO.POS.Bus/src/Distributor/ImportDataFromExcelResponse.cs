/*
 * Result of an Excel import: defaults to Success false with an empty ErrorMessage, so an unfilled
 * response reads as failed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Distributor {
	[TypeScriptMessage]
	public class ImportDataFromExcelResponse : AbstractMessage {
		public ImportDataFromExcelResponse() {
			Success = false;
			ErrorMessage = string.Empty;
		}
		public bool Success { get; set; }
		public string ErrorMessage { get; set; }
	}
}
