/*
 * A bus response that reports whether a certificate can be loaded and whether it passed
 * verification, with an error text and optional CertificateInfoDTO details.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.TicketBAI.DTOs;

namespace CALVILIO.POS.Bus.Common.Messages
{
    [TypeScriptMessage]
    public class VerifyCertificateResponse : AbstractMessage
    {
        public VerifyCertificateResponse()
		{
			// Both flags start false and Info starts null, so a response left unfilled reads as a
			// failed check with no details.
			this.CanBeLoaded = false;
            this.VerificationPassed = false;
            this.ErrorMessage = "";
            this.Info = null;
		}

		public bool CanBeLoaded { get; set; }

        public CertificateInfoDTO Info { get; set; }

        public string ErrorMessage { get; set; }

        public bool VerificationPassed { get; set; }
    }
}
