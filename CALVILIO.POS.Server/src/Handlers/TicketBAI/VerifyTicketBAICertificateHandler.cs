/*
 * Checks a TicketBAI certificate sent as file bytes plus password. It imports the certificate,
 * runs chain verification through TryVerify, and returns whether it could be loaded, whether it
 * verified, an error text and its descriptive details. Failures fall into two levels. An import
 * error, or any other exception in the try block, gives CanBeLoaded false with empty info. An
 * exception during verification keeps CanBeLoaded true and only sets VerificationPassed false.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Bus.TicketBAI.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using log4net;
using System;
using System.Security.Cryptography.X509Certificates;


namespace CALVILIO.POS.Server.Handlers.TicketBAI
{
    public class VerifyTicketBAICertificateHandler : AutoCommitMessageHandler<VerifyTicketBAICertificateRequest>
    {
        private readonly ILog log;

        public VerifyTicketBAICertificateHandler(ILog log)
        {
            this.log = log;
        }

        protected override AbstractMessage Process(VerifyTicketBAICertificateRequest request)
        {
            try
            {
                var c = new X509Certificate2();
                // Import throws on a wrong password or unreadable data, which lands in the catch
                // below and reports the certificate as not loadable.
                c.Import(request.CertFile.Data, request.CertPassword, X509KeyStorageFlags.DefaultKeySet);

                string errorMessage;
                // When Verify simply returns false without throwing, errorMessage stays empty, so
                // a failed verification can come back with no message.
                var verified = this.TryVerify(request.CertFile.FileName, c, out errorMessage);

                var info = new CertificateInfoDTO
                {
                    Workplace = string.Empty, // Until we send workplace code to TicketBAI
                    Subject = c.GetNameInfo(X509NameType.SimpleName, false),
                    Issuer = c.GetNameInfo(X509NameType.SimpleName, true),
                    NotAfter = c.NotAfter,
                    NotBefore = c.NotBefore,
                    SignatureAlgorithm = c.SignatureAlgorithm.FriendlyName,
                    SerialNumber = c.SerialNumber,
                    Thumbprint = c.Thumbprint,
                    Version = c.Version.ToString()
                };

                return new VerifyTicketBAICertificateResponse
                {
                    CanBeLoaded = true,
                    VerificationPassed = verified,
                    ErrorMessage = errorMessage,
                    Info = info
                };
            }
            catch (Exception ex)
            {
                this.log.Warn("No se ha podido importar el certificado {0}".F(request.CertFile.FileName), ex);

                return new VerifyTicketBAICertificateResponse
                {
                    CanBeLoaded = false,
                    VerificationPassed = false,
                    ErrorMessage = ex.Message,
                    Info = new CertificateInfoDTO() // empty info
                };
            }
        }

        /// <summary>
        /// Turns a verification exception into false plus its message and a warning log, so the
        /// caller can still report the certificate details.
        /// </summary>
        private bool TryVerify(string fileName, X509Certificate2 cert, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                return cert.Verify();
            }
            catch (Exception ex)
            {
                this.log.Warn("No se ha podido verificar el certificado {0}".F(fileName), ex);
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
