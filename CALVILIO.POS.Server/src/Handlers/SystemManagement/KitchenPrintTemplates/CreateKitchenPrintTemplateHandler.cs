/*
 * Gives the client a blank kitchen print template to fill in. A fresh KitchenPrintTemplate is
 * mapped to its edition DTO inside a unit-of-work transaction and returned, and no repository is
 * touched.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class CreateKitchenPrintTemplateHandler : AbstractMessageHandler<CreateKitchenPrintTemplateRequest>
    {
        private readonly IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO> mapper;

        public CreateKitchenPrintTemplateHandler(IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateKitchenPrintTemplateRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The new entity is only mapped, so the DTO carries whatever values a newly
                // constructed KitchenPrintTemplate has.
                KitchenPrintTemplateForEditionDTO templateDTO = mapper.Map(new KitchenPrintTemplate());

                // Commit ends the transaction before the response is built; leaving the using
                // block disposes the transaction in every case.
                transaction.Commit();

                return new CreateKitchenPrintTemplateResponse { Data = templateDTO };
            }
        }
    }
}
