/*
 * Loads one kitchen print template by id and returns it as an edition DTO for the client's edit
 * form. The read happens inside a unit-of-work transaction that is committed before the response
 * is built.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class EditKitchenPrintTemplateHandler : AbstractMessageHandler<EditKitchenPrintTemplateRequest>
    {
        private readonly IKitchenPrintTemplateRepository repository;
        private readonly IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO> mapper;

        public EditKitchenPrintTemplateHandler(IKitchenPrintTemplateRepository repository, IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditKitchenPrintTemplateRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The DTO is mapped from the entity as loaded, so it keeps the stored id and name.
                // The duplicate handler differs here: it clears the id and renames the copy.
                KitchenPrintTemplate template = repository.FindById(message.Id);
                KitchenPrintTemplateForEditionDTO templateDTO = mapper.Map(template);

                transaction.Commit();

                return new EditKitchenPrintTemplateResponse { Data = templateDTO };
            }
        }
    }
}
