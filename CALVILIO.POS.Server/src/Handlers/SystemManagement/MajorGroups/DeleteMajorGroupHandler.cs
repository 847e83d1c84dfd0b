/*
 * Deletes a major group by id and records an audit event for the deletion. The group is loaded
 * through the repository, stripped of its families, deleted, and then described in a localized
 * audit message. No explicit transaction appears here, unlike CreateMajorGroupHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class DeleteMajorGroupHandler : AutoCommitMessageHandler<DeleteMajorGroupRequest>
    {
        private readonly IMajorGroupRepository majorGroupRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteMajorGroupHandler(IMajorGroupRepository majorGroupRepository, IAuditEventDAO auditory)
        {
            this.majorGroupRepository = majorGroupRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteMajorGroupRequest message)
        {
            var majorGroup = majorGroupRepository.FindById(message.Id);

            // The family list is replaced with an empty sequence before Delete, so the group goes
            // to deletion with no family links.
            majorGroup.SetFamilies(Enumerable.Empty<Family>());

            majorGroupRepository.Delete(majorGroup);
            // The audit text is built from the in-memory majorGroup object, which is still usable
            // after the repository Delete call.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.MajorGroup_Delete, message)
                            .Text(Res.Msg.MSG_MAJOR_GROUP_DELETED, Audit.String(majorGroup)));

            return new DeleteMajorGroupResponse();
        }
    }
}
