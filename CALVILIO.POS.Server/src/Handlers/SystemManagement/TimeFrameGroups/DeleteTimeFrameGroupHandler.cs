/*
 * Deletes one time-frame group and records the deletion in the audit log. The group is loaded by
 * the request id and passed to the repository's delete. An audit event is then registered whose
 * text describes the deleted group. The handler returns an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    /// <summary>
    /// Deletes one named time-period group and logs it.
    /// </summary>
    public class DeleteTimeFrameGroupHandler : AutoCommitMessageHandler<DeleteTimeFrameGroupRequest>
    {
        private readonly ITimeFrameGroupRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteTimeFrameGroupHandler(ITimeFrameGroupRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteTimeFrameGroupRequest request)
        {
            // The group is loaded first so the same object can be both deleted and described in
            // the audit text below.
            var group = repository.FindById(request.Id);
            repository.Delete(group);
            // The audit text is built from the in-memory group after Delete, so the deleted
            // group's description is still available for the log entry.
            auditory.Register(
                Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.TimeFrameGroup_Deleted, request)
                .Text(Res.Msg.MSG_TIME_FRAME_GROUP_DELETED, Services.Audit.String(group))
                );
            return new DeleteTimeFrameGroupResponse();
        }
    }
}
