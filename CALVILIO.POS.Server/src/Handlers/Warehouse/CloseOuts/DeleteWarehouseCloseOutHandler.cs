/*
 * Deletes one warehouse close-out by id and registers an audit event that names the deleted
 * close-out's warehouse and date.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.CloseOuts
{
    public class DeleteWarehouseCloseOutHandler : AutoCommitMessageHandler<DeleteWarehouseCloseOutRequest>
    {
        readonly IWarehouseCloseOutRepository repository;
        readonly IAuditEventDAO auditory;

        public DeleteWarehouseCloseOutHandler(IWarehouseCloseOutRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteWarehouseCloseOutRequest message)
        {
            var entity = repository.FindById(message.Id);
            // The entity is loaded before deletion so that its warehouse and date are still
            // available for the audit text written next.
            repository.Delete(entity);
            // The event is tagged WarehouseCloseOut_Delete and built from the request message; the
            // text receives the warehouse through Audit.String and the date as stored.
            auditory.Register(Audit.Event(AuditEventType.WarehouseCloseOut_Delete, message)
                                  .Text(Msg.MSG_WAREHOUSE_CLOSE_OUT_DELETED, Audit.String(entity.Warehouse), entity.Date));
            return new DeleteWarehouseCloseOutResponse();
        }
    }
}
