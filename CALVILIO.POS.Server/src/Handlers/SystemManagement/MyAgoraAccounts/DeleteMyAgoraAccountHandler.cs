/*
 * Deletes a stored MyAgora account and records the deletion in the audit log. Process loads the
 * account by the request id, removes it through the repository, then registers an audit event that
 * describes the removed account, and answers with an empty response.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.MyAgoraAccounts
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Security;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.POS.Bus.Security.DTOs;

    public class DeleteMyAgoraAccountHandler : AutoCommitMessageHandler<DeleteMyAgoraAccountRequest>
    {
        private readonly IMyAgoraAccountRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteMyAgoraAccountHandler(
            IMyAgoraAccountRepository repository,
            IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteMyAgoraAccountRequest message)
        {
            var account = this.repository.FindById(message.Id);
            this.repository.Delete(account);
            
            // The account object read before deletion is still held, so its description can be
            // written into the audit text after the repository delete.
            this.auditory.Register(
                Audit.Event(AuditEventType.MyAgoraAccount_Delete, message)
                    .Text(Msg.MSG_MY_AGORA_ACCOUNT_DELETED, Audit.String(account)));

            return new DeleteMyAgoraAccountResponse();
        }
    }
}
