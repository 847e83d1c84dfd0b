/*
 * Opens an uploaded PKCS#12 certificate with the supplied password, builds its X.509 chain, and
 * returns a localized multi-line report of the chain policy and of each chain element, together
 * with whether the certificate verifies. Any exception while loading or inspecting the certificate
 * becomes a response with IsValid false and the exception text as the details, so the request
 * itself does not fail.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Common
{
	public class GetCertificateDetailsHandler : AutoCommitMessageHandler<GetCertificateDetailsRequest>
	{
		protected override AbstractMessage Process(GetCertificateDetailsRequest request)
		{
			try
			{
				// A wrong password or malformed file throws here and is reported through the catch
				// below instead of failing the request.
				// Mono reads the PKCS#12 only through the certificate's constructor.
				var cert = new X509Certificate2(request.CertFile.Data, request.CertPassword, X509KeyStorageFlags.DefaultKeySet);
				var chain = new X509Chain();
				// The boolean that Build returns is ignored. The outcome shows only through
				// ChainStatus and each element's status lines in the report.
				chain.Build(cert);

				var detailsBuilder = new StringBuilder();
				
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_INFORMATION_LBL));
				// Nothing sets ChainPolicy before Build, so these four lines report the chain's
				// default revocation and verification settings.
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_FLAG_LBL, chain.ChainPolicy.RevocationFlag));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_MODE_LBL, chain.ChainPolicy.RevocationMode));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_FLAG_LBL, chain.ChainPolicy.VerificationFlags));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_TIME_LBL, chain.ChainPolicy.VerificationTime));
				// ChainStatus holds the chain-wide problems, and its length is zero when Build
				// found none.
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_STATUS_LENGTH_LBL, chain.ChainStatus.Length));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_APPLICATION_POLICY_COUNT_LBL, chain.ChainPolicy.ApplicationPolicy.Count));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_CERTIFICATE_POLICY_COUNT_LBL, chain.ChainPolicy.CertificatePolicy.Count));
				detailsBuilder.AppendLine();
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENT_INFORMATION_LBL));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_CHAIN_ELEMENTS_LBL, chain.ChainElements.Count));
				detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENTS_SYNCHRONIZED_LBL, chain.ChainElements.IsSynchronized));
			   
				detailsBuilder.AppendLine();

				// Elements run from the end certificate toward the root, and each one gets its own
				// paragraph closed by a blank line.
				foreach (var chainElement in chain.ChainElements)
				{
					detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ISSUER_NAME_LBL, chainElement.Certificate.Issuer));
					detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_VALID_UNTIL_LBL, chainElement.Certificate.NotAfter));
					// Verify runs its own chain validation for this element's certificate and
					// reports true or false.
					detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_IS_VALID_LBL, chainElement.Certificate.Verify()));
					detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LENGTH_LBL, chainElement.ChainElementStatus.Length));

					foreach (var chainStatus in chainElement.ChainElementStatus)
					{
						detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LBL, chainStatus.Status, chainStatus.StatusInformation));
					}

					detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_INFORMATION_LBL, chainElement.Information));
					detailsBuilder.AppendLine(Localize.Text(WA.WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_ELEMENT_EXTENSIONS_LBL, chainElement.Certificate.Extensions.Count));

					// When the chain as a whole has two or more statuses, this element's statuses
					// are written a second time as bare status-name and information lines, without
					// the localized template.
					if (chain.ChainStatus.Length > 1)
					{
						chainElement.ChainElementStatus.Each(chainStatus =>
						{
							detailsBuilder.AppendLine(chainStatus.Status.ToString());
							detailsBuilder.AppendLine(chainStatus.StatusInformation); 
						});
					}

					detailsBuilder.AppendLine();
				}

				// IsValid comes from a fresh Verify of the end certificate, not from the chain
				// built above.
				return new GetCertificateDetailsResponse
			    {
			        IsValid = cert.Verify(),
			        CertDetails = detailsBuilder.ToString()
			    };
			}
            catch (Exception ex)
            {
                // ex.ToString carries the exception type, message and stack trace into the details
                // text.
                return new GetCertificateDetailsResponse
                {
                    IsValid = false,
                    CertDetails = Localize.Text(WA.WA_CERTIFICATE_DETAILS_ERROR_MESSAGE, ex.ToString())
                };
            }
		}
	}
}
