/*
 * Builds a list row for a print template, placing its description in BodyTemplate.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PrintTemplateToPrintTemplateInListDTOMapper : IMapper<PrintTemplate, PrintTemplateInListDTO>
    {
        public PrintTemplateInListDTO Map(PrintTemplate source)
        {
            // A null template yields an empty DTO instead of throwing, so callers get a row with
            // default values.
            if (source == null)
            {
                return new PrintTemplateInListDTO();
            }

            return new PrintTemplateInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           BodyTemplate = source.Description,
                           Type = source.Type
                       };
        }
    }

}
