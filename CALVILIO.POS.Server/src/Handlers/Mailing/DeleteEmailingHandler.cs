/*
 * Deletes the emailing with the requested id and records an Emailing_Delete audit event. The event
 * carries a text naming the emailing and its details.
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
	public class DeleteEmailingHandler : AutoCommitMessageHandler<DeleteEmailingRequest>
	{
		private readonly IEmailingRepository repository;
		private readonly IAuditEventDAO auditory;

		public DeleteEmailingHandler(IEmailingRepository repository, IAuditEventDAO auditory)
		{
			this.repository = repository;
			this.auditory = auditory;
		}

		protected override AbstractMessage Process(DeleteEmailingRequest request)
		{
			var emailing = this.repository.FindById(request.Id);
			this.repository.Delete(emailing);

			// Audit.String and Audit.Details read the entity loaded before Delete. The audit is
			// therefore built from that in-memory object rather than from a fresh query.
			this.auditory.Register(Audit.Event(AuditEventType.Emailing_Delete, request)
				.Text(Msg.MSG_DELETE_EMAILING, Audit.String(emailing))
				.Details(Audit.Details(emailing)));

			return new DeleteEmailingResponse();
		}
	}
}
