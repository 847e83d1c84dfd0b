/*
 * Reply to a fingerprint login; it starts as a failure with an empty SessionDTO and an empty error
 * text.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class FingerprintLoginResponse : AbstractMessage
    {
        public FingerprintLoginResponse()
        {
            Session = new SessionDTO();
            // False by default, so the sender must set it to report a login that succeeded.
            Success = false;
            ErrorMessage = string.Empty;
        }

        public SessionDTO Session { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// Used to describe error if Success == false
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
