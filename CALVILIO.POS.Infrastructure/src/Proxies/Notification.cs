/*
 * Abstract base for outgoing messages that hold account and installation data, with every string
 * starting empty, InstallationDate at MinValue and the license date null. SetCredentials copies
 * the six credential fields from a MessageCredentials.
 */
using System;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public abstract class Notification : IMessageWithCredentials
    {
        public Notification()
        {
            Email = "";
            Password = "";
            ResellerCode = "";
            FiscalName = "";
            Version = "";
            Application = "";
            MachineId = "";
            LicenseExpirationDate = null;
            InstallationDate = DateTime.MinValue;
            WebAdminPort = 0;
            WebAdminSsl = false;
        }

        public string Email { get; set; }
        public string Password { get; set; }
        public string FiscalName { get; set; }
        public string ResellerCode { get; set; }
        public string Application { get; set; }
        public string Version { get; set; }
        public string MachineId { get; set; }
        public DateTime InstallationDate { get; set; }
        public DateTime? LicenseExpirationDate { get; set; }
        public int WebAdminPort { get; set; }
        public bool WebAdminSsl { get; set; }

        /// <summary>
        /// credentials must be non-null, and its values overwrite any set earlier. Application,
        /// Version, MachineId and the web admin settings are left untouched.
        /// </summary>
        public void SetCredentials(MessageCredentials credentials)
        {
            Email = credentials.Email;
            FiscalName = credentials.FiscalName;
            Password = credentials.Password;
            ResellerCode = credentials.ResellerCode;
            InstallationDate = credentials.InstallationDate;
            LicenseExpirationDate = credentials.LicenseExpirationDate;
        }
    }
}
