/*
 * Checks an uploaded PKCS#12 certificate. It loads the certificate with the given password,
 * requires a private key and runs Verify. The answer says whether the file loaded, whether
 * verification passed, any error text and the certificate's details. Any exception while loading
 * is logged and turned into a CanBeLoaded false response whose message is localized for known
 * errors. Verification problems alone leave CanBeLoaded true with VerificationPassed false.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Common
{
    public class VerifyCertificateHandler : AutoCommitMessageHandler<VerifyCertificateRequest>
    {
        private readonly ILog log;
        
        public VerifyCertificateHandler(ILog log)
        {
            this.log = log;
        }

        protected override AbstractMessage Process(VerifyCertificateRequest request)
        {
            try
            {
                // Mono reads the PKCS#12 only through the certificate's constructor.
                var cert = new X509Certificate2(
                    request.CertFile.Data,
                    request.CertPassword,
                    X509KeyStorageFlags.DefaultKeySet);

                // Throwing inside the try sends a keyless certificate to the catch below, so it is
                // reported as not loadable with this localized text. That text matches neither
                // pattern in GetCertificateErrorMessage and passes through unchanged.
                if (!cert.HasPrivateKey)
                {
                    throw new System.Exception(Localize.Text(Msg.MSG_CERTIFICATE_HAS_NOT_PRIVATE_KEY));
                }

                string errorMessage;
                // Verification is kept apart from loading. A certificate that loads but fails
                // Verify still returns its details, with the reason in ErrorMessage.
                var certFileVerification = TryVerify(request.CertFile.FileName, cert, out errorMessage);

                return new VerifyCertificateResponse  
                    {
                        CanBeLoaded = true,
                        VerificationPassed = certFileVerification,
                        ErrorMessage = errorMessage,
                        Info = new CertificateInfoDTO()
                        {
                            Workplace = string.Empty,
                            Subject = cert.GetNameInfo(X509NameType.SimpleName, false),
                            Issuer = cert.GetNameInfo(X509NameType.SimpleName, true),
                            NotAfter = cert.NotAfter,
                            NotBefore = cert.NotBefore,
                            SignatureAlgorithm = cert.SignatureAlgorithm.FriendlyName,
                            SerialNumber = cert.SerialNumber,
                            Thumbprint = cert.Thumbprint,
                            Version = cert.Version.ToString()
                        }
                    };
            }
            catch (System.Exception ex)

            {
                // The failure is logged with the file name and the exception before the
                // user-facing message is built.
                log.Warn("No se ha podido importar el certificado {0}".F(request.CertFile.FileName), ex);
                // Info is an empty DTO here, since no certificate details are available after a
                // load failure.
                return new VerifyCertificateResponse()
                {
                    CanBeLoaded = false,
                    VerificationPassed = false,
                    ErrorMessage = GetCertificateErrorMessage(ex.Message),
                    Info = new CertificateInfoDTO()
                };
            }
        }

        /// <summary>
        /// Identifies errors messages for known Exceptions and translates them so they can be shown to the user
        /// </summary>
        /// <param name="exMessage">Exception message</param>
        /// <returns></returns>
        private string GetCertificateErrorMessage(string exMessage)
        {
            // Matching is on substrings of the exception text. Any other wording, including the
            // same error in another language, falls to the last branch and is shown raw.
            if (exMessage.Contains("The specified network password is not correct."))
            {
                return Localize.Text(Msg.MSG_INVALID_CERTIFICATE_PASSWORD);
            }
            else
                if (exMessage.Contains("Cannot find the requested object."))
                {
                    return Localize.Text(Msg.MSG_INVALID_CERTIFICATE_FILE);
                }
                else
                {
                    return exMessage;
                }
        }

        /// <summary>
        /// Returns Verify's own result. An exception from Verify is logged and turned into false,
        /// with its message in errorMessage.
        /// </summary>
        private bool TryVerify(string fileName, X509Certificate2 cert, out string errorMessage)
        {
            // The out value starts empty. It stays empty when Verify simply returns false without
            // throwing, so the response then gives no reason.
            errorMessage = string.Empty;

            try
            {
                return cert.Verify();
            }
            catch (Exception ex)
            {
                log.Warn("No se ha podido verificar el certificado {0}".F(fileName), ex);
                errorMessage = ex.Message;
            }

            return false;
        }
    }
}
