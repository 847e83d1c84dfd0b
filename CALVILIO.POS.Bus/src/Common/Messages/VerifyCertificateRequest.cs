/*
 * A bus request that sends a certificate file as a FileContentDTO together with its password.
 * CertFile starts null, while CertPassword starts empty.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Messages
{
    [TypeScriptMessage]
    public class VerifyCertificateRequest : AbstractMessage
    {
        public VerifyCertificateRequest()
        {
            this.CertFile = null;
            this.CertPassword = "";
        }

        public Bus.Reporting.DTOs.FileContentDTO CertFile { get; set; }

        public string CertPassword { get; set; }
    }
}
