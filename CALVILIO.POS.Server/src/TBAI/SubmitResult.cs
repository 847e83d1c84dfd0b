/*
 * Turns each outcome of sending an invoice into an update of that invoice's TicketBAIData and a
 * decision for the caller. Each handler logs the outcome (the log messages are in Spanish),
 * records it on the invoice, and returns one of two shared instances: DONE when nothing more
 * should be sent, and RETRY_LATER when the send should be tried again. The instances carry no
 * data, so they can only be told apart by reference.
 */
using CALVILIO.POS.Domain.Documents;
using System.Security.Cryptography.X509Certificates;

namespace CALVILIO.POS.Server.TBAI
{
    public class SubmitResult
    {
        public static SubmitResult HandleSubmissionAccepted(Invoice invoice, string details)
        {
            LOG.DebugFormat("Enviada factura {0}. {1}", invoice.SerialNumber, details);
            invoice.TicketBAIData.SubmissionAccepted(details);
            return DONE;
        }
        
        /// <summary>
        /// Treated the same as HandleTransientError: the failure is recorded as transient so the
        /// invoice can be resent.
        /// </summary>
        public static SubmitResult HandleHttpError(Invoice invoice, string errorDetails)
        {
            LOG.WarnFormat("Error al enviar factura {0}. Error HTTP: {1}", invoice.SerialNumber, errorDetails);
            invoice.TicketBAIData.SubmissionTransientlyFailed(errorDetails);
            return RETRY_LATER;            
        }
        
        /// <summary>
        /// A duplicate means the server already holds this invoice, so it is recorded as accepted
        /// and returns DONE, which stops any resend.
        /// </summary>
        public static SubmitResult HandleDuplicatedInvoice(Invoice invoice, string details)
        {
            LOG.WarnFormat("Descartado envío de factura {0} porque ya ha sido enviada previamente.", invoice.SerialNumber);
            invoice.TicketBAIData.SubmissionAccepted(details);
            return DONE;
        }
        
        /// <summary>
        /// A rejection is final, so it returns DONE rather than RETRY_LATER.
        /// </summary>
        public static SubmitResult HandleSubmissionRejected(Invoice invoice, string reason)
        {
            LOG.WarnFormat("Rechazada factura {0}: {1}", invoice.SerialNumber, reason);
            invoice.TicketBAIData.SubmissionRejected(reason);
            return DONE;
        }
        
        public static SubmitResult HandleTransientError(Invoice invoice, string details)
        {
            LOG.WarnFormat("Error transitorio al enviar factura {0}: {1}", invoice.SerialNumber, details);
            invoice.TicketBAIData.SubmissionTransientlyFailed(details);
            return RETRY_LATER;
        }
        
        private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(SubmitResult));
        
        public static readonly SubmitResult DONE = new SubmitResult();
        public static readonly SubmitResult RETRY_LATER = new SubmitResult();
        
    }
}
