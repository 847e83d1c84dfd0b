/*
 * Request and response for checking a TicketBAI certificate. The request carries the certificate
 * file content and its password, and the response reports whether the certificate could be loaded,
 * whether it passed verification, its details and any error text.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.TicketBAI.Messages
{
    [TypeScriptMessage]
    public class VerifyTicketBAICertificateRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// CertFile starts null and the password empty.
        /// </summary>
        public VerifyTicketBAICertificateRequest()
        {
            CertFile = null;
            CertPassword = string.Empty;
        }

        #endregion

        #region Members

        public FileContentDTO CertFile { set; get; }

        public string CertPassword { set; get; }

        #endregion
    }

    [TypeScriptMessage]
    public class VerifyTicketBAICertificateResponse : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// Both flags start false, ErrorMessage empty and Info null, so a response left unfilled
        /// reads as not loaded and not verified.
        /// </summary>
        public VerifyTicketBAICertificateResponse() 
        {
            CanBeLoaded = false;
            VerificationPassed = false;
            ErrorMessage = string.Empty;
            Info = null;
        }

        #endregion

        #region Members
        public bool CanBeLoaded { set; get; }

        public bool VerificationPassed { set; get; }

        public CertificateInfoDTO Info { set; get; }

        public string ErrorMessage { set; get; }

        #endregion
    }
}
