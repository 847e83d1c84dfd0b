/*
 * Builds the editing DTO for SifSettings. It copies Cif, the fiscal name, the certificate file
 * with its name, the password and the Verifactu schedule activation. It asks the repository
 * whether these settings are in use. It then opens the stored certificate to show its subject,
 * issuer, validity dates, signature algorithm, serial number, thumbprint and version.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using System.Security.Cryptography.X509Certificates;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SifSettingsToSifSettingsForEditionDTO : IMapper<SifSettings, SifSettingsForEditionDTO>
    {
        /// <summary>
        /// Used only to ask whether these settings are in use, by their id.
        /// </summary>
        private readonly ISifSettingsRepository repository;

        public SifSettingsToSifSettingsForEditionDTO(ISifSettingsRepository repository)
        {
            this.repository = repository;
        }

        public SifSettingsForEditionDTO Map(SifSettings source)
        {
            return new SifSettingsForEditionDTO
            {
                Id = source.Id,
                Cif = source.Cif,
                FiscalName = source.FiscalName,
                CertFile = new FileContentDTO
                {
                    Data = source.CertFileContent,
                    FileName = source.CertFileName
                },
                CertPassword = source.CertPassword,
                IsInUse = repository.IsInUse(source.Id),
                CertInfo = GetVerifactuCertificateInfo(source),
                VerifactuScheduleActivation = source.VerifactuScheduleActivation
            };
        }

        /// <summary>
        /// Returns an empty info DTO only when content, password and file name are all empty. If
        /// any one of them is set, the settings go to the certificate parser.
        /// </summary>
        private CertificateInfoDTO GetVerifactuCertificateInfo(SifSettings sifSettings)
        {

            if (sifSettings.CertFileContent.Length == 0 && sifSettings.CertPassword == string.Empty && sifSettings.CertFileName == string.Empty)
            {
                return new CertificateInfoDTO();
            }

            // Any other combination is loaded as PKCS#12. A wrong password or bad content throws,
            // which stops the whole mapping.
            // Mono reads the PKCS#12 only through the certificate's constructor.
            var certificate = new X509Certificate2(sifSettings.CertFileContent, sifSettings.CertPassword, X509KeyStorageFlags.DefaultKeySet);
            // Subject and issuer are simple names, with the true flag selecting the issuer's name.
            // Version is the X.509 version number as text, for example "3".
            return new CertificateInfoDTO
            { 
                Subject = certificate.GetNameInfo(X509NameType.SimpleName, false),
                Issuer = certificate.GetNameInfo(X509NameType.SimpleName, true),
                NotAfter = certificate.NotAfter,
                NotBefore = certificate.NotBefore,
                SignatureAlgorithm = certificate.SignatureAlgorithm.FriendlyName,
                SerialNumber = certificate.SerialNumber,
                Thumbprint = certificate.Thumbprint,
                Version = certificate.Version.ToString()
            };
        }
    }
}
