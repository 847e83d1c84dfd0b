/*
 * Deletes the product tag named by the request's Id and records an audit event for it. The tag is
 * loaded first because both the delete call and the audit text need the entity.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    public class DeleteProductTagHandler : AutoCommitMessageHandler<DeleteProductTagRequest>
    {
        private readonly IProductTagRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteProductTagHandler(IProductTagRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteProductTagRequest message)
        {
            // A missing Id is not checked here; whatever FindById returns goes straight to Delete.
            var productTag = repository.FindById(message.Id);

            repository.Delete(productTag);

            // The audit entry is built from the entity loaded above, so its text describes the tag
            // as it was before deletion.
            auditory.Register(
                              Audit
                                  .Event(Bus.Security.DTOs.AuditEventType.ProductTag_Delete, message)
                                  .Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_PRODUCT_TAG_DELETED, 
                                        Audit.String(productTag))
                             );

            return new DeleteProductTagResponse();
        }
    }
}
