/*
 * Deletes a map by id and writes an audit event that names the deleted map.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class DeleteMapHandler : AutoCommitMessageHandler<DeleteMapRequest>
    {
        private readonly IMapDAO dao;
        private readonly IAuditEventDAO auditory;

        public DeleteMapHandler(IMapDAO dao, IAuditEventDAO auditory)
        {
            this.dao = dao;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteMapRequest request)
        {
            // Keep this read before Delete. The audit line is built from this snapshot of the map,
            // not from the record being removed.
            var map = dao.GetForEditionDTO(request.Id);

            dao.Delete(request.Id);

            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Map_Delete, request)
                .Text(Res.Msg.MSG_MAP_DELETED, Audit.String(map)));

            return new DeleteMapResponse();
        }
    }
}
