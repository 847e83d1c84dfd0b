/*
 * Deletes the email account with the requested id and records an EmailAccount_Delete audit event
 * naming it. It makes no reference check of its own; the checks for workplace, warehouse and
 * emailing use are in CanDeleteEmailAccountHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class DeleteEmailAccountHandler : AutoCommitMessageHandler<DeleteEmailAccountRequest>
	{
		private readonly IEmailAccountRepository repository;
		private readonly IAuditEventDAO auditory;

		public DeleteEmailAccountHandler(IEmailAccountRepository repository, IAuditEventDAO auditory)
		{
			this.repository = repository;
			this.auditory = auditory;
		}

		protected override AbstractMessage Process(DeleteEmailAccountRequest request)
		{
			var emailing = this.repository.FindById(request.Id);
			this.repository.Delete(emailing);

			// The audit text is built from the object already loaded in memory after Delete was
			// called on it. Unlike the emailing handlers, this event carries no details block.
			this.auditory.Register(Audit.Event(AuditEventType.EmailAccount_Delete, request)
				.Text(Msg.MSG_DELETE_MAIL_ACCOUNT, Audit.String(emailing)));

			return new DeleteEmailAccountResponse();
		}
	}
}
