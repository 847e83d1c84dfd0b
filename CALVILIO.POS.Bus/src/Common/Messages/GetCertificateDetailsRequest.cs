/*
 * TypeScript-marked request carrying a certificate file and its password; the file starts null and
 * the password empty.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Common.Messages {
	[TypeScriptMessage]
	public class GetCertificateDetailsRequest : AbstractMessage {
		public GetCertificateDetailsRequest() {
			CertFile = null;
			CertPassword = string.Empty;
		}
		public FileContentDTO CertFile { get; set; }
		public string CertPassword { get; set; }
	}
}
