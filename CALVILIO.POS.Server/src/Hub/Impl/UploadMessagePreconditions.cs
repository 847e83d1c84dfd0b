/*
 * Guards hub upload messages before they are applied. Each check looks up the records a message
 * depends on through the repositories. When one is missing or already present, the message is
 * discarded and the check returns false. A discard writes a localized warning to the log. It also
 * registers a Hub_DiscardOperation audit event that holds the message type and the full DataSet as
 * XML, so the dropped payload can still be inspected.
 */
using System.Data;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using log4net;
using static CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Hub.Impl;

public class UploadMessagePreconditions(IInvoiceRepository invoiceRepository, ICancellationRepository cancellationRepository, IAuditEventDAO audit, ISystemEnvironment environment, ILog log, IProductRepository productRepository, ICategoryRepository categoryRepository) : IUploadMessagePreconditions
{
    /// <summary>
    /// A payment change is discarded when no invoice exists for the given serie and number.
    /// </summary>
    public bool CanChangeInvoicePayment(string serie, int number, string messageType, DataSet data)
    {
        if(invoiceRepository.FindBySerialNumber(serie, number) == null)
        {
            this.DiscardMessage(messageType, data, MSG_DISCARD_CHANGE_PAYMENT_MESSAGE_BECAUSE_INVOICE_DOES_NOT_EXIST, serie, number);
            return false;
        }
        return true;
    }

    /// <summary>
    /// A ticket can become a document only once. An existing invoice is checked first, and its
    /// serial number is put in the audit text. An existing cancellation of the same ticket also
    /// blocks the message.
    /// </summary>
    public bool CanCreateDocumentFromTicket(int ticketId, string operationDescription, string messageType, DataSet data)
    {
        var invoice = invoiceRepository.FindByTicketId(ticketId);
        if(invoice != null)
        {
            this.DiscardMessage(messageType, data, MSG_DISCARD_MESSAGE_BECAUSE_INVOICE_ALREADY_EXISTS, operationDescription, Audit.String(invoice.SerialNumber));
            return false;
        }

        var cancellation = cancellationRepository.FindByTicketId(ticketId);
        if(cancellation != null)
        {
            this.DiscardMessage(messageType, data, MSG_DISCARD_MESSAGE_BECAUSE_CANCELLATION_ALREADY_EXISTS, operationDescription);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Both the product and the target category must still exist; the product is checked first, so
    /// when both are missing only the product message is recorded.
    /// </summary>
    public bool CanChangeProductCategory(int productId, int categoryId, string messageType, DataSet data)
    {
        if(productRepository.FindProductById(productId) == null)
        {
            this.DiscardMessage(messageType, data, MSG_DISCARD_MESSAGE_BECAUSE_PRODUCT_HAS_BEEN_DELETED, productId);
            return false;
        }
        if(categoryRepository.FindById(categoryId) == null)
        {
            this.DiscardMessage(messageType, data, MSG_DISCARD_MESSAGE_BECAUSE_CATEGORY_HAS_BEEN_DELETED, categoryId);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The args fill the placeholders of the localizable string, both in the log line and in the
    /// audit text.
    /// </summary>
    private void DiscardMessage(string messageType, DataSet dataSet, LocalizableString localizableString, params object[] args)
    {
        log.WarnFormat("Descartado mensaje {0}: {1}", messageType, Localize.Text(localizableString, args));
        // The audit sender names the server application and version with MachineType.POS rather
        // than the device that sent the message.
        var sender = new SenderDTO
        {
            ApplicationName = "AgoraServer",
            ApplicationVersion = environment.ApplicationVersion,
            MachineType = CALVILIO.POS.Bus.Common.DTOs.MachineType.POS
        };
        var builder = Audit.Event(AuditEventType.Hub_DiscardOperation, sender)
            .Text(localizableString, args)
            .Details("MessageType: {0}\r\nMessagePayload: {1}", messageType, dataSet.ToXml(true));
        audit.Register(builder);
    }
}
