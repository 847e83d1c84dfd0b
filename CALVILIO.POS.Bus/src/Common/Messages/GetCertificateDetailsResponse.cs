/*
 * TypeScript-marked reply with a validity flag and details text, defaulting to invalid with empty
 * details until filled in.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Common.Messages {
	[TypeScriptMessage]
	public class GetCertificateDetailsResponse : AbstractMessage {
		public GetCertificateDetailsResponse() {
			IsValid = false;
			CertDetails = string.Empty;
		}
		public bool IsValid { get; set; }
		public string CertDetails { get; set; }
	}
}
