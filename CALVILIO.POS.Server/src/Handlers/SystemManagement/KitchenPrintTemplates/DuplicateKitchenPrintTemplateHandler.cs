/*
 * Builds an unsaved copy of an existing kitchen print template for the client to edit. The source
 * is loaded and mapped to its edition DTO, the id is cleared and the name passed through
 * GetCopyOfText. The transaction is then rolled back, so only the returned DTO holds the copy.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using StringExtensions = CALVILIO.POS.Infrastructure.Extensions.StringExtensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class DuplicateKitchenPrintTemplateHandler : AbstractMessageHandler<DuplicateKitchenPrintTemplateRequest>
    {
        private readonly IKitchenPrintTemplateRepository repository;
        private readonly IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO> mapper;

        public DuplicateKitchenPrintTemplateHandler(IKitchenPrintTemplateRepository repository, IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateKitchenPrintTemplateRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                KitchenPrintTemplate template = repository.FindById(message.Id);
                KitchenPrintTemplateForEditionDTO templateDTO = mapper.Map(template);
                // Setting the id to 0 detaches the DTO from the source record, so the copy no
                // longer carries the original template's identity.
                templateDTO.Id = 0;
                // Only the name is changed this way; every other field of the DTO keeps the source
                // template's values.
                templateDTO.Name = StringExtensions.GetCopyOfText(templateDTO.Name);

                //Rollback unnecesary... but, why no?
                transaction.Rollback();

                return new DuplicateKitchenPrintTemplateResponse { Data = templateDTO };
            }
        }
    }
}
