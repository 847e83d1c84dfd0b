/*
 * Builds a list row for a preparation type from its id and stored name, without translation
 * lookup.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PreparationTypeToPreparationTypeInListDTOMapper: IMapper<PreparationType,PreparationTypeInListDTO>
    {
        public PreparationTypeInListDTO Map(PreparationType source)
        {
            return new PreparationTypeInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                       };
        }
    }
}
