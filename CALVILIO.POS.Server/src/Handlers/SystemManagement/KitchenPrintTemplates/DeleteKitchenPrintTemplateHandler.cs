/*
 * Removes one kitchen print template by id and records an audit event that names it. The template
 * is loaded, deleted through the repository, and then its Name goes into the audit text, so the
 * lookup must find a template before either step.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using Res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class DeleteKitchenPrintTemplateHandler : AutoCommitMessageHandler<DeleteKitchenPrintTemplateRequest>
    {
        private readonly IKitchenPrintTemplateRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteKitchenPrintTemplateHandler(IKitchenPrintTemplateRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteKitchenPrintTemplateRequest request)
        {
            // No usage check is made here; CanDeleteKitchenPrintTemplateHandler reports whether
            // workplaces or POS printers still reference this id.
            var template = repository.FindById(request.Id);
            repository.Delete(template);

            //Register Audit for kitchen print template deletion
            auditory.Register(Audit
                .Event(AuditEventType.KitchenPrintTemplate_Delete, request)
                .Text(Res.Msg.MSG_KITCHEN_PRINT_TEMPLATE_DELETE, template.Name));

            // The response carries no data; its type alone signals that the delete went through.
            return new DeleteKitchenPrintTemplateResponse();
        }
    }
}
