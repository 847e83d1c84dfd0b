/*
 * Records telemetry for requests, domain events, unhandled exceptions, invoice submissions, hub
 * messages, uploads, system stats, delivery, loyalty and integration-service operations. Start and
 * Stop bracket collection, and a connection string, numeric settings and default properties
 * configure it. Most events take an elapsed duration as a long, so callers measure the time around
 * the operation before reporting it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;

namespace CALVILIO.POS.Infrastructure.System
{
    public interface ITelemetry
    {
        /// <summary>
        /// Configuration is read as a connection string, named numeric settings and default string
        /// properties that are attached to the events.
        /// </summary>
        string GetConnectionString();
        IEnumerable<(string, double)> GetSettings();
        IEnumerable<(string, string)> GetDefaultProperties();
        /// <summary>
        /// Collection is expected to run between Start and Stop.
        /// </summary>
        void Start();
        void Stop();
        /// <summary>
        /// Generic constraints limit these methods to messages, domain events and exceptions
        /// respectively.
        /// </summary>
        void Request<T>(T request, long duration) where T : AbstractMessage;
        void DomainEvent<T>(T @event, long duration) where T: DomainEvent;
        void UnhandledException<T>(T exception) where T: Exception;
        /// <summary>
        /// Each submission outcome has its own method, taking the invoice involved.
        /// </summary>
        void TicketBAISubmissionRejected(Invoice invoice);
        void TicketBAISubmissionTransientError(Invoice invoice);
        void TicketBAISubmissionAcceptedWithWarnings(Invoice invoice);
        void VerifactuSubmissionRejected(Invoice invoice);
        void VerifactuSubmissionTransientError(Invoice invoice);
        /// <summary>
        /// Hub messages report success with a duration and failure with the exception.
        /// </summary>
        void HubClientMessage(UploadMessageDTO message, long duration);
        void HubClientMessageError(UploadMessageDTO message, Exception exception);
        void HubClientUpdate();
        void HubMessage(UploadMessageDTO message, long duration);
        void HubMessageError(UploadMessageDTO message, Exception exception);
        /// <summary>
        /// Uploads report the number of bytes sent along with the duration.
        /// </summary>
        void SmartMenuUpload(int bytesSent, long duration);
        void MyAgoraUpload(int bytesSent, long duration);
        void SystemStats(KeyValuePair<string, string>[] stats);
        void CALVILIOUpdate();
        /// <summary>
        /// External calls report the URL, whether they succeeded, an error message and the
        /// duration.
        /// </summary>
        void ExternalDeliveryPlatformAssignDeliveryPerson(string url, bool success, string errorMessage, long duration);
        void ExternalDeliveryPlatformUnassignDeliveryPerson(string url, bool success, string errorMessage, long duration);
        void DocumentExternallySubmitted(string url, DocumentExternalInfoAction action, DocumentType documentType, string submissionStatus, long duration);
        void LoyaltyMemberFound(string url, long duration);
        void LoyaltyInvoiceSubmitted(string url, string submissionStatus, long duration);
        /// <summary>
        /// Integration events report counts, formats or data lengths along with the duration.
        /// </summary>
        void IntegrationServicesDocumentsProcessed(int documentsCount, long duration);
        void IntegrationServicesPrinted(HttpHandlerPrintFormat format, long duration);
        void IntegrationServicesWorkplaceDataGenerated(int workplacesCount, long duration);
        void IntegrationServicesTicketPaymentAdded(SerializationFormat format, long duration);
        void IntegrationServicesDeliveryNoteCreated(SerializationFormat format, long duration);
        void IntegrationServicesCustomQueryExecuted(int rowsCount, long duration);
        void IntegrationServicesDataImported(SerializationFormat format, int dataLength, bool success, long duration);
        void IntegrationServicesDocumentsExported(string url, SerializationFormat format, int dataLength, long duration);
        void IntegrationServicesMasterDataExported(string url, SerializationFormat format, int dataLength, long duration);
        void IntegrationServicesOpenedTicketsExported(string url, SerializationFormat format, int dataLength, long duration);
        void IntegrationServicesProductImagesExported(SerializationFormat format, int productsCount, int dataLength, long duration);
        void IntegrationServicesDocumentByIdSearched(SerializationFormat format, long duration);
    }
}
