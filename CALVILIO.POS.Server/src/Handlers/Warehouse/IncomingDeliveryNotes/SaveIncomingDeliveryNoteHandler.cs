/*
 * Saves an incoming delivery note sent from the edit form. For an existing note it reloads the
 * stored version, audits a change of supplier unless audit is disabled, and refuses that change
 * once the note is invoiced or tied to purchase order lines. The DTO is then mapped to a domain
 * note and handed to the service with the sender and audit flag. The result is mapped back to an
 * edition DTO for the sending user.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class SaveIncomingDeliveryNoteHandler : AutoCommitMessageHandler<SaveIncomingDeliveryNoteRequest>
    {
        readonly IIncomingDeliveryNoteRepository repository;
        readonly IAuditEventDAO auditory;

        /// <summary>
        /// Turns the edition DTO from the request into the domain note that the service receives.
        /// </summary>
        readonly IMapper<IncomingDeliveryNoteForEditionDTO, IncomingDeliveryNote> noteDTOMapper;
        
        readonly IIncomingDeliveryNoteForEditionMapper noteMapper;
        readonly IIncomingDeliveryNoteService service;

        public SaveIncomingDeliveryNoteHandler(IIncomingDeliveryNoteRepository repository, IAuditEventDAO auditory,
                                               IMapper<IncomingDeliveryNoteForEditionDTO, IncomingDeliveryNote> noteDTOMapper,
                                               IIncomingDeliveryNoteForEditionMapper noteMapper, IIncomingDeliveryNoteService service)
        {
            this.repository = repository;
            this.noteDTOMapper = noteDTOMapper;
            this.noteMapper = noteMapper;
            this.service = service;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveIncomingDeliveryNoteRequest request)
        {
            // Id 0 means a new note, which has no stored supplier to compare against, so the
            // checks are skipped.
            if (request.Data.Id != 0)
            {
                CheckIfSupplierHasChanged(request);
            }

            // The checks run before mapping and saving, so a refused supplier change throws
            // DomainException before service.Add is reached.
            var note = noteDTOMapper.Map(request.Data);
            service.Add(request.Sender, note, request.Data.DisableAudit);

            return new SaveIncomingDeliveryNoteResponse { Data = noteMapper.Map(note, request.Sender.UserId.Value) };
        }

        void CheckIfSupplierHasChanged(SaveIncomingDeliveryNoteRequest request)
        {
            var noteDto = request.Data;
            var note = repository.GetForModification(noteDto.Id);
            // An audit entry is written only when the supplier id differs and DisableAudit is
            // false; the consistency check below runs in both cases.
            if (note.Supplier.Id != noteDto.Supplier.Id && !request.Data.DisableAudit)
            {
                AuditSupplierChange(note, noteDto, request);
            }

            EnsureInconsistentIncomingDeliveryNoteIsPrevented(note, noteDto);
        }

        void AuditSupplierChange(IncomingDeliveryNote originalNote, IncomingDeliveryNoteForEditionDTO note, SaveIncomingDeliveryNoteRequest request)
        {
            // The text names the note, then the old and new supplier as id/fiscal name; for
            // example, supplier ids 12 and 15 give parts starting "12/" and "15/".
            auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_Save, request)
                                 .Text(Msg.MSG_INCOMING_DELIVERY_NOTE_SUPPLIER_CHANGED,
                                       Audit.String(originalNote),
                                       string.Format("{0}/{1}", originalNote.Supplier.Id, originalNote.Supplier.FiscalName),
                                       string.Format("{0}/{1}", note.Supplier.Id, note.Supplier.FiscalName)));
        }

        /// <summary>
        /// Being public and static, this can be called without a handler instance. It returns at
        /// once when the supplier id is unchanged, and otherwise throws if the stored note is
        /// invoiced or any line references a purchase order line.
        /// </summary>
        public static void EnsureInconsistentIncomingDeliveryNoteIsPrevented(IncomingDeliveryNote note, IncomingDeliveryNoteForEditionDTO noteDto)
        {
            if (note.Supplier.Id == noteDto.Supplier.Id)
            {
                return;
            }

            // Both null and 0 count as no purchase order link, while a line with
            // PurchaseOrderLineId 7 makes this true.
            bool anyPurchaseOrderLine = note.Lines.Any(l => l.PurchaseOrderLineId != null && l.PurchaseOrderLineId != 0);
            if (note.Status == IncomingDeliveryNoteStatus.Invoiced || anyPurchaseOrderLine)
            {
                throw new DomainException(Localize.Text(Msg.MSG_INCOMING_DELIVERY_NOTE_SUPPLIER_CANNOT_BE_CHANGED));
            }
        }
    }
}
