/*
 * Reduces a KitchenPrintTemplate to its id and name, for use where templates are listed rather
 * than edited.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Kitchen.Printers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class KitchenPrintTemplateToKitchenPrintTemplateInListDTOMapper : IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO>
    {
        public KitchenPrintTemplateInListDTO Map(KitchenPrintTemplate source)
        {
            return new KitchenPrintTemplateInListDTO()
            {
                Id = source.Id,
                Name = source.Name
            };
        }
    }
}
