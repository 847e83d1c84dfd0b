/*
 * Deletes one label by id and logs an audit event that describes it. The label is loaded, removed
 * through the repository, and then turned into audit text with Audit.String, so the loaded object
 * is still used after Delete.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

using Res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class DeleteLabelHandler : AutoCommitMessageHandler<DeleteLabelRequest>
    {
        private readonly ILabelRepository labelRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteLabelHandler(ILabelRepository labelRepository, IAuditEventDAO auditory)
        {
            this.labelRepository = labelRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteLabelRequest message)
        {
            // Process opens no transaction itself, unlike the label handlers that call
            // UnitOfWork.Current.BeginTransaction.
            var template = labelRepository.FindById(message.Id);
            labelRepository.Delete(template);

            //Register Audit for label deletion
            auditory.Register(Audit
                .Event(AuditEventType.Label_Delete, message)
                .Text(Res.Msg.MSG_LABEL_DELETED, Audit.String(template)));
            
            return new DeleteLabelResponse();
        }
    }
}
