/*
 * Deletes a family by id: it loads the family, unlinks every product that belongs to it, removes
 * it through the repository and then records an audit event naming it.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families
{
    public class DeleteFamilyHandler : AutoCommitMessageHandler<DeleteFamilyRequest>
    {
        private readonly IFamilyRepository familyRepository;
        private readonly IProductRepository productRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteFamilyHandler(IFamilyRepository familyRepository,
                                    IAuditEventDAO auditory,
                                    IProductRepository productRepository)
        {
            this.familyRepository = familyRepository;
            this.productRepository = productRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteFamilyRequest message)
        {
            Family family = familyRepository.FindById(message.Id);

            // Products are detached first by setting their Family to null, so none of them is left
            // pointing at the family that the next step removes.
            productRepository.FindByFamily(family).Each(x => x.Family = null);

            familyRepository.Delete(family);

            // The family object is still held in memory after Delete, so Audit.String can still
            // describe it; the event carries the request as well as a localized deletion message.
            auditory.Register(Audit
                              .Event(AuditEventType.Family_Delete, message)
                              .Text(Res.Msg.MSG_FAMILY_DELETED, Audit.String(family)));

            return new DeleteFamilyResponse();
        }
    }
}
