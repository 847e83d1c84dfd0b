using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Infrastructure.Licensing.Impl
{
    /// <summary>
    /// Builds the licences an authorization file grants to this machine. The file must carry the
    /// issuer's signature over its details and name this machine (or ANY); otherwise it grants
    /// nothing. The demo runs <see cref="License.DEMO_DAYS"/> days from the installation date.
    /// </summary>
    public class LicenseFactory : ILicenseFactory, CALVILIO.POS.Licensing.ILicenseFactory
    {
        private const string Details = "/authorization/details/";

        private readonly SignatureValidator signatureValidator = new SignatureValidator();

        public IEnumerable<License> CreateFrom(string xml, IEnumerable<string> validMachineIds, DateTime installationDate, DateTime currentDate)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);

            var machine = document.SelectSingleNode(Details + "machine")?.InnerText.Trim();
            if (!IsSigned(document) || machine == null || (machine != "ANY" && !validMachineIds.Contains(machine)))
            {
                return Enumerable.Empty<License>();
            }

            var content = CALVILIO.POS.Licensing.LicenseContent.CreateFromXml(xml);
            var expirationDate = content.IsDemo
                ? (installationDate == DateTime.MinValue ? currentDate : installationDate).Date.AddDays(License.DEMO_DAYS)
                : GetExpirationDate(document);
            var licensingMode = content.IsDemo ? LicensingMode.Temporary : content.LicensingMode;

            return new[]
            {
                content.IsBundle
                    ? License.Bundle(content.Product, content.Serial, machine, content.Owner, content.Modules, licensingMode, expirationDate)
                    : License.Classic(content.Serial, machine, content.Owner, content.Product, content.Modules.Single().Quantity, licensingMode, expirationDate)
            };
        }

        /// <summary>
        /// Without the issuer's public key nothing verifies, so every licence is refused.
        /// </summary>
        private bool IsSigned(XmlDocument document)
        {
            try
            {
                return signatureValidator.IsValid(document);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static DateTime? GetExpirationDate(XmlDocument document)
        {
            var node = document.SelectSingleNode(Details + "expirationDate");
            return node == null ? null : DateTime.ParseExact(node.InnerText, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
