/*
 * Saves edits to the digital menu resources. The stored entity gets the request's reference
 * language, its items are rebuilt from the grid rows, and an audit event is registered. Unlike
 * export and import, this handler opens no transaction and does not roll back, so the changes are
 * not discarded here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources
{
    public class UpdateDigitalMenuResourcesHandler : AutoCommitMessageHandler<UpdateDigitalMenuResourcesRequest>
    {
        private readonly IDigitalMenuResourcesRepository repository;
        private readonly IAuditEventDAO auditory;

        public UpdateDigitalMenuResourcesHandler(IDigitalMenuResourcesRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(UpdateDigitalMenuResourcesRequest request)
        {
            var resource = repository.Get();
            resource.ReferenceLanguageCode = request.ReferenceLanguageCode;
            // request.Languages must list codes in the same order as each item's Translations,
            // because SetItems pairs them by index.
            resource.SetItems(request.Languages, request.Items);
            auditory.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.DigitalMenuResources_Update, request).Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_DIGITAL_MENU_RESOURCES_UPDATED));
            return new UpdateDigitalMenuResourcesResponse();
        }
    }
}
