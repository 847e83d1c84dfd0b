/*
 * Copies a TemplateConfiguration's Id, description and number of columns into its list DTO field
 * by field. There is no lookup or conversion, and the template's elements are not included.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Printing.EscPos;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class TemplateConfigurationToTemplateConfigurationInListDTOMapper : IMapper<TemplateConfiguration, TemplateConfigurationInListDTO>
    {
        public TemplateConfigurationInListDTO Map(TemplateConfiguration source)
        {
            return new TemplateConfigurationInListDTO
                       {
                           Id = source.Id,
                           Description = source.Description,
                           NumberOfColumns = source.NumberOfColumns
                       };
        }
    }
}
