/*
 * Stores the signed TicketBAI XML for a fiscal year together with the outcome of submitting it. A
 * record starts Pending with no status time, and each Submission method moves it to a new status
 * and stamps the change time truncated to seconds. GetSignatureValue pulls the XML-DSig signature
 * out of the stored XML, and Null is a shared placeholder built by the parameterless constructor.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Documents
{
    public class TicketBAIData : Entity<TicketBAIData>
    {
        private TicketBAIDataSubmissionStatus status;
        private DateTime? lastStatusChange;
        private string statusDetails;
        /// <summary>
        /// The XML and fiscal year are readonly and fixed at construction, so only the status
        /// fields change afterwards.
        /// </summary>
        readonly string xmlDetails;
        readonly int fiscalYear;

        public TicketBAIData()
        {
            xmlDetails = string.Empty;
            fiscalYear = 0;
            status = TicketBAIDataSubmissionStatus.Pending;
            lastStatusChange = null;
            statusDetails = string.Empty;
        }

        public TicketBAIData(int fiscalYear, string xmlDetails) : this()
        {
            Check.Require(!string.IsNullOrEmpty(xmlDetails), "XmlDetails != null");
            this.xmlDetails = xmlDetails;
            this.fiscalYear = fiscalYear;
        }

        /// <summary>
        /// Unlike the other transitions, this keeps whatever StatusDetails held before.
        /// </summary>
        public void SubmissionDiscarded()
        {
            status = TicketBAIDataSubmissionStatus.Discarded;
            lastStatusChange = SystemTime.NowTruncToSeconds();
        }

        public void SubmissionRejected(string details)
        {
            status = TicketBAIDataSubmissionStatus.Rejected;
            lastStatusChange = SystemTime.NowTruncToSeconds();
            statusDetails = details;
        }

        public void SubmissionTransientlyFailed(string details)
        {
            status = TicketBAIDataSubmissionStatus.TransientError;
            lastStatusChange = SystemTime.NowTruncToSeconds();
            statusDetails = details;
        }
        /// <summary>
        /// Null or empty details mean a clean acceptance; any text marks AcceptedWithWarnings and
        /// is kept as StatusDetails.
        /// </summary>
        public void SubmissionAccepted(string details)
        {
            status = string.IsNullOrEmpty(details) ? TicketBAIDataSubmissionStatus.Accepted : TicketBAIDataSubmissionStatus.AcceptedWithWarnings;
            lastStatusChange = SystemTime.NowTruncToSeconds();
            statusDetails = details;
        }

        public string XmlDetails
        {
            get { return xmlDetails; }
        }

        public TicketBAIDataSubmissionStatus Status
        {
            get { return status; }
        }

        public DateTime? LastStatusChange
        {
            get { return lastStatusChange; }
        }

        public string StatusDetails
        {
            get { return statusDetails; }
        }

        public int FiscalYear
        {
            get { return fiscalYear; }
        }

        /// <summary>
        /// Single requires exactly one SignatureValue element in the xmldsig namespace anywhere in
        /// the document, so none or several make it throw, as does XML that does not parse.
        /// </summary>
        public string GetSignatureValue()
        {
            if (string.IsNullOrEmpty(XmlDetails))
            {
                return "";
            }

            var root = XDocument.Parse(XmlDetails).Root;

            return root.Descendants(XName.Get("SignatureValue", "http://www.w3.org/2000/09/xmldsig#")).Single().Value;
        }

        public static readonly TicketBAIData Null = new NullTicketBAIData();
        private class NullTicketBAIData : TicketBAIData
        {
        }

        public override string ToString()
        {
            return $"Ticket BAI Data/{Id}";
        }
    }
}
