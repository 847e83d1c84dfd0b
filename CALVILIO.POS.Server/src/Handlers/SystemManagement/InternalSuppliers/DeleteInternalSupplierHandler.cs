/*
 * Deletes the internal supplier named by the request's Id and records an audit event for it. The
 * entity is loaded first, removed through the repository, and only then described in the audit
 * text, so the audit reads the in-memory object after the delete call.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

using static CALVILIO.POS.Common.Localization.Res.Msg;

using AbstractMessage = CALVILIO.POS.Bus.Common.Messages.AbstractMessage;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
	public class DeleteInternalSupplierHandler : AutoCommitMessageHandler<DeleteInternalSupplierRequest>
	{
		private readonly IInternalSupplierRepository repository;
		private readonly IAuditEventDAO auditory;

		public DeleteInternalSupplierHandler(IInternalSupplierRepository repository, IAuditEventDAO auditory)
		{
			this.repository = repository;
			this.auditory = auditory;
		}

		protected override AbstractMessage Process(DeleteInternalSupplierRequest request)
		{
			InternalSupplier internalSupplier = this.repository.FindById(request.Id);

			this.repository.Delete(internalSupplier);

			// The event type and the request go to Audit.Event, and the deleted supplier's text
			// form fills the placeholder of the localized deleted message.
			this.auditory.Register(Audit.Event(AuditEventType.InternalSupplier_Delete, request)
				.Text(MSG_INTERNAL_SUPPLIER_DELETED, Audit.String(internalSupplier)));

			return new DeleteInternalSupplierResponse();
		}
	}
}
