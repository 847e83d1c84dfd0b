/*
 * Records a Verifactu invoice submission: the XML sent, its hash and QR URL, the SIF settings and
 * workplace it belongs to, and the result returned. A new record is Pending, with its change time
 * set at creation. SubmissionAccepted, SubmissionRejected and SubmissionFailed each move it to a
 * new status, restamp the time with SystemTime.Now and store details, turning null into an empty
 * string. Null is a shared placeholder built by the parameterless constructor.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    public class VerifactuData : Entity<VerifactuData>
    {
        private SifSettings sifSettings;
        private Workplace workplace;
        private string xmlDetails;
        private VerifactuDataInvoiceStatus status;
        private DateTime? lastStatusChange;
        private string statusDetails;
        private string hash;
        private string csv;
        private string qrUrl;

        /// <summary>
        /// Chains to the parameterless constructor first, so status, details and csv start at their
        /// defaults before these five values are stored; none of them is checked for null.
        /// </summary>
        public VerifactuData(
            SifSettings sifSettings,
            string xmlDetails,
            Workplace workplace,
            string hash,
            string qrUrl
        ) : this()
        {
            this.sifSettings = sifSettings;
            this.workplace = workplace;
            this.xmlDetails = xmlDetails;
            this.hash = hash;
            this.qrUrl = qrUrl;
        }

        public VerifactuData()
        {
            this.xmlDetails = string.Empty;
            this.sifSettings = null;
            this.status = VerifactuDataInvoiceStatus.Pending;
            // Unlike the TicketBAI record, the time is set at creation and is not truncated to
            // seconds.
            this.lastStatusChange = SystemTime.Now();
            this.statusDetails = string.Empty;
            this.hash = string.Empty;
            this.csv = string.Empty;
            this.workplace = null;
            this.qrUrl = string.Empty;
        }

        public void SubmissionRejected(string details)
        {
            this.status = VerifactuDataInvoiceStatus.Rejected;
            this.lastStatusChange = SystemTime.Now();
            this.statusDetails = details ?? string.Empty;
        }

        /// <summary>
        /// Empty or null details mean Accepted and any text means AcceptedWithWarnings; the csv is
        /// kept, or stored as empty if null.
        /// </summary>
        public void SubmissionAccepted(string details, string csv)
        {
            this.status = string.IsNullOrEmpty(details)
                              ? VerifactuDataInvoiceStatus.Accepted
                              : VerifactuDataInvoiceStatus.AcceptedWithWarnings;
            this.lastStatusChange = SystemTime.Now();
            this.statusDetails = details ?? string.Empty;
            this.csv = csv ?? string.Empty;
        }

        /// <summary>
        /// A failure sets PendingRetry and clears any csv stored by an earlier acceptance, whereas
        /// SubmissionRejected leaves the csv as it was.
        /// </summary>
        public void SubmissionFailed(string details)
        {
            this.status = VerifactuDataInvoiceStatus.PendingRetry;
            this.lastStatusChange = SystemTime.Now();
            this.statusDetails = details ?? string.Empty;
            this.csv = string.Empty;
        }

        public Workplace Workplace
        {
            get { return this.workplace; }
        }

        public string XmlDetails
        {
            get { return this.xmlDetails; }
        }

        public DateTime? LastStatusChange
        {
            get { return this.lastStatusChange; }
        }

        public VerifactuDataInvoiceStatus Status
        {
            get { return this.status; }
        }

        public string StatusDetails
        {
            get { return this.statusDetails; }
        }

        public string Csv
        {
            get { return this.csv; }
        }

        public SifSettings SifSettings
        {
            get { return this.sifSettings; }
        }

        public string Hash
        {
            get { return this.hash; }
        }

        public string QrUrl
        {
            get { return this.qrUrl; }
        }

        public static readonly VerifactuData Null = new NullVerifactuData();
        private class NullVerifactuData : VerifactuData
        {
        }

        public override string ToString()
        {
            return $"VerifactuData/{Id}";
        }
    }
}
