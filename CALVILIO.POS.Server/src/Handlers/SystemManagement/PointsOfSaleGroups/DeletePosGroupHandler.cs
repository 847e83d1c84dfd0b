/*
 * Deletes a point-of-sale group and records an audit event for it. The steps run in order: load
 * the group, refuse with a DomainException while any point of sale still belongs to it, delete,
 * then audit. The check repeats the rule of CanDeletePosGroupHandler, so the deletion stays
 * blocked even when no check request was sent first.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using CALVILIO.POS.Server.Services;
namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class DeletePosGroupHandler : AutoCommitMessageHandler<DeletePosGroupRequest>
    {

        private readonly IPosGroupRepository posGroupRepository;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public DeletePosGroupHandler(IPosGroupRepository posGroupRepository
            , IPosRepository posRepository
            , IAuditEventDAO auditory)
        {
            this.posGroupRepository = posGroupRepository;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeletePosGroupRequest message)
        {
            // The group is loaded before the deletion so that its text can still be written to the
            // audit entry afterwards.
            var posGroup = posGroupRepository.FindById(message.Id);

            // Throwing here stops the handler before Delete, so a group that is still in use is
            // left untouched.
            if (posRepository.FindAll().Any(x => x.Group.Id == message.Id))
                throw new DomainException(Localize.Text(Msg.MSG_CANNOT_DELETE_POS_GROUP_WITH_ASSOCIATED_POS));

            posGroupRepository.Delete(posGroup);

            // The audit text is built from the posGroup instance captured before the deletion.
            auditory.Register(Audit.Event(AuditEventType.PosGroup_Delete, message)
                    .Text(Msg.MSG_POS_GROUP_DELETED, Audit.String(posGroup)));

            return new DeletePosGroupResponse();
        }
    }
}
