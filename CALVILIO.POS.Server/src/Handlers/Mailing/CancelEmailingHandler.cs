/*
 * Cancels an emailing. The handler loads it, marks the start of cancellation, and records an
 * Emailing_Cancel audit event with a text and details. It then flushes the session and wakes the
 * emailing manager.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class CancelEmailingHandler : AutoCommitMessageHandler<CancelEmailingRequest>
	{
		private readonly IAuditEventDAO auditory;
		private readonly IEmailingRepository emailingRepository;
		private readonly IEmailingManager emailingManager;

		public CancelEmailingHandler(IAuditEventDAO auditory, IEmailingRepository emailingRepository, IEmailingManager emailingManager)
		{
			this.auditory = auditory;
			this.emailingManager = emailingManager;
			this.emailingRepository = emailingRepository;
		}

		protected override AbstractMessage Process(CancelEmailingRequest request)
		{
			var emailing = this.emailingRepository.FindById(request.EmailingId);
			emailing.BeginCancellation();

			this.auditory.Register(Audit.Event(AuditEventType.Emailing_Cancel, request)
				.Text(Msg.MSG_CANCEL_EMAILING, Audit.String(emailing))
				.Details(Audit.Details(emailing)));

			// The flush comes before Awake so the cancellation and audit changes are written by
			// the time the manager is woken. Swapping the two steps would wake it while those
			// changes are still pending in the session.
			UnitOfWork.CurrentSession.Flush();
			this.emailingManager.Awake();

			return new CancelEmailingResponse();
		}
	}
}
