/*
 * Confirms a batch of incoming delivery notes in one transaction and reports failures note by
 * note. Handle loads the notes by id. For each note it checks the sender's permission and, for
 * drafts, calls Confirm, which checks the warehouse close-out, confirms the note and writes an
 * audit entry. Failures are caught per note, so every loaded note is attempted. The collected
 * error list then decides between commit and rollback and is returned in the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    /// <summary>
    /// Handler para confirmar varios pedidos de entrada
    /// </summary>
    public class ConfirmAllIncomingDeliveryNoteHandler : AbstractMessageHandler<ConfirmAllIncomingDeliveryNoteRequest>
    {
        private readonly IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;
        private readonly IWarehouseDocumentService service;
        private readonly IAuditEventDAO auditory;
        private readonly ILog logger;

        public ConfirmAllIncomingDeliveryNoteHandler(IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository, IWarehouseDocumentService service, IAuditEventDAO auditory, ILog logger, IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.incomingDeliveryNoteRepository = incomingDeliveryNoteRepository;
            this.service = service;
            this.auditory = auditory;
            this.logger = logger;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }


        /// <summary>
        /// Checks the warehouse is open, confirms and audits; any exception propagates to the
        /// caller's per-note catch.
        /// </summary>
        private void Confirm(ConfirmAllIncomingDeliveryNoteRequest request, IncomingDeliveryNote incomingDeliveryNote)
        {
            // Runs before Confirm, so a note in a closed warehouse throws without its status being
            // touched; the exception reaches Handle's catch as that note's error.
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(incomingDeliveryNote);
            incomingDeliveryNote.Confirm();

            auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_Confirm, request)
                .Text(Msg.MSG_PURCHASE_ORDER_CONFIRM, Audit.String(incomingDeliveryNote)));

        }

        public override AbstractMessage Handle(ConfirmAllIncomingDeliveryNoteRequest message)
        {
            // The transaction is handled here because the result is all-or-nothing over every
            // note.
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // Only the notes this lookup returns are iterated, and the permission check below
                // uses each loaded note's own id.
                IEnumerable<IncomingDeliveryNote> incomingDeliveryNotes = incomingDeliveryNoteRepository.FindByIds(message.IncomingDeliveryNoteIds);
                // Shared with the lambda below: one entry per failed note, used both as the commit
                // or rollback switch and as the response payload.
                List<PurchaseDocumentErrorDTO> errors = new List<PurchaseDocumentErrorDTO>();

                // The try/catch sits inside the per-note lambda, so a failure does not stop the
                // loop: with five notes where the second and fourth fail, all five are attempted
                // and two errors are returned.
                incomingDeliveryNotes.Each(incomingDeliveryNote =>
                {
                    try
                    {
                        // A permission failure is collected as an error for that note like any
                        // other failure.
                        service.AssertUserCanHandleIncomingDeliveryNote(message.Sender.UserId.Value, incomingDeliveryNote.Id);

                        // Notes that are not pending are skipped silently, without error.
                        if (incomingDeliveryNote.Status == IncomingDeliveryNoteStatus.Draft)
                        {
                            Confirm(message, incomingDeliveryNote);
                        }
                    }
                    catch (Exception e)
                    {
                        logger.WarnFormat($"No se ha podido confirmar el pedido {incomingDeliveryNote.SerialNumber}: {e.Message}");
                        // Each error carries the note's serial number as text and the same
                        // exception message that was just logged.
                        errors.Add(new PurchaseDocumentErrorDTO { SerialNumber = incomingDeliveryNote.SerialNumber.ToString(), Error = e.Message });
                    }
                });

                // One failure rolls back all confirmations, including notes that succeeded.
                if (errors.Any())
                {
                    transaction.Rollback();
                }
                else
                {
                    transaction.Commit();
                }

                // Built after commit or rollback, still inside the using block; on success Errors
                // is an empty array rather than null.
                return new ConfirmAllIncomingDeliveryNoteResponse
                {
                    Errors = errors.ToArray()
                };
            }
        }
    }
}
