/*
 * Saves an incoming delivery note and, unless told otherwise, records an audit event for it. Add
 * saves the note first, then checks the warehouse close-out against the note as saved, then
 * flushes. Database errors therefore surface before the audit entry is registered. The method
 * needs an active UnitOfWork, because it uses UnitOfWork.Current.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class IncomingDeliveryNoteService : IIncomingDeliveryNoteService
    {

        private readonly IAuditEventDAO audit;
        private readonly IIncomingDeliveryNoteRepository repository;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public IncomingDeliveryNoteService(IAuditEventDAO audit, IIncomingDeliveryNoteRepository repository, IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.audit = audit;
            this.repository = repository;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        public void Add(SenderDTO sender, IncomingDeliveryNote note, bool disableAudit)
        {
            // If the close-out check that follows throws, the flush and the audit are both
            // skipped.
            repository.Save(note);

            // chequeo adicional, por si cambió la fecha del alb. después de calcular la fecha válida
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(note);

            // Pushes pending changes to the database in the current unit of work, so a failing
            // write throws here and no audit event is registered.
            UnitOfWork.Current.Flush();

            // disableAudit true skips the audit event entirely; the note is still saved and
            // flushed.
            if (!disableAudit)
            {
                audit.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_Save, sender)
                    .Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_SAVED, Audit.String(note))
                    .Details(Audit.Details(note)));
            }
        }
    }
}
