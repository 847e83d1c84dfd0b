/*
 * Handles a delete request by loading the allergen, deleting it through the repository, then
 * registering an audit event built from the request and the loaded entity. It answers with an
 * empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    /// <summary>
    /// Deletes an allergen by id and records an audit event naming it.
    /// </summary>
    public class DeleteAllergenHandler : AutoCommitMessageHandler<DeleteAllergenRequest>
    {
        private readonly IAllergenRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteAllergenHandler(IAllergenRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteAllergenRequest message)
        {
            // Loaded first so the audit text can describe the deleted allergen.
            var allergen = repository.FindById(message.Id);
            // The loaded object stays in memory after Delete, so Audit.String can still describe
            // it below.
            repository.Delete(allergen);
            var auditEvent = Audit
                .Event(AuditEventType.Allergen_Delete, message)
                .Text(Msg.MSG_ALLERGEN_DELETED, Audit.String(allergen));
            // Because this runs after Delete, no audit is registered if Delete throws.
            auditory.Register(auditEvent);

            return new DeleteAllergenResponse();
        }
    }
}
