/*
 * Immutable bundle of account data set once through the constructor and read through get-only
 * properties. Notification.SetCredentials copies these values onto outgoing messages.
 */
using System;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class MessageCredentials
    {
        /// <summary>
        /// Leaves every string null, InstallationDate at DateTime.MinValue and
        /// LicenseExpirationDate null, because the readonly fields are assigned only in the other
        /// constructor.
        /// </summary>
        public MessageCredentials()
        {
        }

        public MessageCredentials(string email, string password, string fiscalName, string resellerCode, DateTime installationDate, DateTime? licenseExpirationDate)
        {
            this.email = email;
            this.password = password;
            this.fiscalName = fiscalName;
            this.resellerCode = resellerCode;
            this.installationDate = installationDate;
            this.licenseExpirationDate = licenseExpirationDate;
        }

        private readonly string email;
        private readonly string password;
        private readonly string fiscalName;
        private readonly string resellerCode;
        private readonly DateTime installationDate;
        private readonly DateTime? licenseExpirationDate;
        public string Email { get { return email; } }
        public string Password { get { return password; } }
        public string FiscalName { get { return fiscalName; } }
        public string ResellerCode { get { return resellerCode; } }
        public DateTime InstallationDate { get { return installationDate; } }
        public DateTime? LicenseExpirationDate { get { return licenseExpirationDate; } }
    }
}
