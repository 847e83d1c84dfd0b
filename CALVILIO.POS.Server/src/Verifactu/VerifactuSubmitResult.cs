/*
 * Holds the outcome of one submission: overall status, a description per invoice, a waiting time
 * and a CSV string. Instances are made only through the static factories, and the fields are
 * exposed read-only. Accepted and accepted-with-warnings keep the CSV passed in, rejection stores
 * an empty CSV, and a transient error builds its own per-invoice map marking every invoice
 * PendingRetry.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using System.Collections.Generic;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Verifactu
{
    public class VerifactuSubmitResult
    {
        private string csv;
        private Dictionary<Invoice, VerifactuInvoiceSubmissionDescription> invoiceSubmitStatuses;
        private int waitingTime;
        private VerifactuDataInvoiceStatus status;
        
        public static VerifactuSubmitResult SubmissionAccepted(Dictionary<Invoice, VerifactuInvoiceSubmissionDescription> submitStatuses, int waitingTime, string csv)
        {
            return new VerifactuSubmitResult() { status = VerifactuDataInvoiceStatus.Accepted, 
                invoiceSubmitStatuses = submitStatuses, waitingTime = waitingTime, csv = csv };
        }

        public static VerifactuSubmitResult SubmissionAcceptedWithErrors(Dictionary<Invoice, VerifactuInvoiceSubmissionDescription> submitStatuses, int waitingTime, string csv)
        {
            return new VerifactuSubmitResult()
            {
                status = VerifactuDataInvoiceStatus.AcceptedWithWarnings,
                invoiceSubmitStatuses = submitStatuses,
                waitingTime = waitingTime,
                csv = csv
            };
        }

        public static VerifactuSubmitResult SubmissionRejected(Dictionary<Invoice, VerifactuInvoiceSubmissionDescription> invoiceSubmitStatuses, int waitingTime)
        {
            // A rejection carries no CSV, so Csv is an empty string rather than null.
            return new VerifactuSubmitResult() { status = VerifactuDataInvoiceStatus.Rejected, invoiceSubmitStatuses = invoiceSubmitStatuses, waitingTime = waitingTime, csv = "" };
        }

        public static VerifactuSubmitResult TransientError(Invoice[] invoices, string errorMessage)
        {
            var invoiceSubmitStatuses = new Dictionary<Invoice, VerifactuInvoiceSubmissionDescription>();
            // Each invoice gets its own description object carrying the same message; a repeated
            // invoice in the array makes Dictionary.Add throw ArgumentException.
            invoices.Each(i =>
            {
                invoiceSubmitStatuses.Add(i, new VerifactuInvoiceSubmissionDescription { Description = errorMessage, Status = VerifactuDataInvoiceStatus.PendingRetry });
            });

            // The waiting time is always 60 here, whatever the failure, and the overall status
            // matches the status given to each invoice.
            return new VerifactuSubmitResult() { status = VerifactuDataInvoiceStatus.PendingRetry, invoiceSubmitStatuses = invoiceSubmitStatuses, waitingTime = 60, csv = "" };
        }
        public string Csv { get { return csv; } }
        public VerifactuDataInvoiceStatus Status { get { return status; } }
        public Dictionary<Invoice, VerifactuInvoiceSubmissionDescription> InvoiceSubmitStatuses { get { return invoiceSubmitStatuses; } }
        public int WaitingTime { get { return waitingTime; } }
    }


    public class VerifactuInvoiceSubmissionDescription
    {
        /// <summary>
        /// Status starts as the enum's zero value and Description as an empty string rather than
        /// null, so ToString prints only the status until a description is set.
        /// </summary>
        public VerifactuInvoiceSubmissionDescription() 
        { 
            Status = default(VerifactuDataInvoiceStatus);
            Description = string.Empty;
        }

        /// <summary>
        /// Status of the Invoice in the global submission to AEAT.
        /// Submission status is for each invoice
        /// </summary>
        public VerifactuDataInvoiceStatus Status { get; set; }
        /// <summary>
        /// Description, in case there is one, for the Invoice in the global submission to AEAT.
        /// </summary>
        public string Description { get; set; }

        public override string ToString()
        {
            // Example: Status Rejected with Description "duplicate" gives "Rejected (duplicate)",
            // while an empty or null Description gives just "Rejected".
            if (!string.IsNullOrEmpty(Description)) return string.Format("{0} ({1})", Status, Description);
            return Status.ToString();
        }
    }   

}
