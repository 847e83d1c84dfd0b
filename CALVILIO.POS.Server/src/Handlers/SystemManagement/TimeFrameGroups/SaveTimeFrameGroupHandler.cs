/*
 * Stores a time frame group sent back from the edit screen and registers an audit event for it. Id
 * 0 builds a new group and any other id loads the stored one. In both cases the name and the whole
 * time frame list are then overwritten from the request, before the save and the audit.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class SaveTimeFrameGroupHandler : AutoCommitMessageHandler<SaveTimeFrameGroupRequest>
    {
        private readonly ITimeFrameGroupRepository repository;
        private readonly IAuditEventDAO auditory;

        public SaveTimeFrameGroupHandler(ITimeFrameGroupRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveTimeFrameGroupRequest request)
        {
            var group = request.Data.Id == 0
                            ? new TimeFrameGroup(request.Data.Name)
                            : repository.FindById(request.Data.Id);

            // The constructor got the untrimmed name, so the trimmed name is assigned here for
            // both branches. For example, "  Lunch " is stored as "Lunch".
            group.Name = request.Data.Name.Trim();
            // Each DTO entry becomes a new TimeFrame built from its name, start and end, and the
            // whole sequence is handed to SetTimeFrames in one call.
            group.SetTimeFrames(request.Data.TimeFrames.Select(tf => new TimeFrame(tf.Name, tf.Start, tf.End)));

            repository.Save(group);
            // The audit runs after Save, and its text is built from the saved group.
            auditory.Register(
                Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.TimeFrameGroup_Save, request)
                .Text(Res.Msg.MSG_TIME_FRAME_GROUP_SAVED, Services.Audit.String(group))
                );
            return new SaveTimeFrameGroupResponse();
        }
    }
}
