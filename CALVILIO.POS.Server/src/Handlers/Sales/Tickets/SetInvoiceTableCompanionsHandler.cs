/*
 * Sets or clears the table companions for the ticket behind an invoice. Process loads the invoice
 * and rejects those whose content is delivery notes. It resolves the one underlying ticket: the
 * item itself for a single-ticket invoice, otherwise the ticket of its one delivery note. The
 * table companions service applies the value to that ticket, acting for the sender's point of sale
 * or else the ticket's opener. An audit entry is then written under the invoice's ticket global
 * id.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetInvoiceTableCompanionsHandler : AutoCommitMessageHandler<SetInvoiceTableCompanionsRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ITableCompanionsService tableCompanionsService;

        public SetInvoiceTableCompanionsHandler(IAuditEventDAO auditory, ITableCompanionsService tableCompanionsService, IInvoiceRepository invoiceRepository)
        {
            this.tableCompanionsService = tableCompanionsService;
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetInvoiceTableCompanionsRequest message)
        {
            var invoice = this.invoiceRepository.FindById(message.InvoiceId);

            if (invoice.ContentType == InvoiceContentType.DeliveryNotes)
            {   // NOTE: No tiene sentido setear TableCompanions a una Invoice a partir de delivery notes
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SET_TABLE_COMPANIONS_ON_INVOICE_FROM_DELIVERY_NOTE));
            }

            // Single throws unless the invoice holds exactly one item, so both branches need a
            // one-item invoice. Any content type other than SingleTicket that gets this far is
            // cast as holding one DeliveryNote.
            var ticket = invoice.ContentType == InvoiceContentType.SingleTicket ? (Ticket)invoice.Items.Single() : 
                                                                             ((DeliveryNote)invoice.Items.Single()).Ticket;
            
            // The fallback point of sale is the one that opened the ticket; nothing on the invoice
            // is used for it.
            var posId = message.Sender.PosId ?? ticket.OpenerPos.Id;
            this.tableCompanionsService.SetTableCompanions(ticket.Id, message.TableCompanions, posId, message.Sender.UserId.Value);
            AuditOperation(this.auditory, message, message.TableCompanions, invoice);
            return new SetInvoiceTableCompanionsResponse();
        }

        /// <summary>
        /// A positive count logs the assigned text, and null, 0 or a negative count log the removed
        /// text. Both branches use GetTicketGlobalIds().Single(), which throws unless the invoice
        /// reports exactly one ticket global id.
        /// </summary>
        private static void AuditOperation(IAuditEventDAO auditory, AbstractMessage message, int? tableCompanions, Invoice invoice)
        {
            if (tableCompanions.HasValue && tableCompanions > 0)
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetTableCompanions, message, 
                            invoice.GetTicketGlobalIds().Single()).
                            Text(Res.Msg.MSG_INVOICE_TABLE_COMPANIONS_ASSIGNED, 
                            Audit.String(invoice), tableCompanions));
            
            else auditory.Register(Audit.Event(AuditEventType.Ticket_SetTableCompanions, message, 
                            invoice.GetTicketGlobalIds().Single()).
                            Text(Res.Msg.MSG_INVOICE_TABLE_COMPANIONS_REMOVED, 
                            Audit.String(invoice), tableCompanions));
        }
    }
}
