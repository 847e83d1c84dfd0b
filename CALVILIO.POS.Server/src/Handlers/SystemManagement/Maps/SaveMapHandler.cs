/*
 * Saves map data sent by the client and records an audit event. The event carries both a summary
 * text and a detailed dump of the saved data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class SaveMapHandler : AutoCommitMessageHandler<SaveMapRequest>
    {
        private readonly IMapDAO dao;
        private readonly IAuditEventDAO auditory;

        public SaveMapHandler(IMapDAO dao, IAuditEventDAO auditory)
        {
            this.dao = dao;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveMapRequest request)
        {
            dao.Save(request.Data);

            // The audit entry is registered only after Save returns. Both the summary and the
            // details come from request.Data, not from a reloaded copy.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Map_Save, request)
                .Text(Res.Msg.MSG_MAP_SAVED, Audit.String(request.Data))
                .Details(Audit.Details(request.Data)));

            return new SaveMapeResponse();
        }
    }
}
