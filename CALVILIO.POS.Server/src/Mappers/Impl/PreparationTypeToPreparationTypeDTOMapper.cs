/*
 * Copies a preparation type's id and stored, untranslated name into a DTO.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PreparationTypeToPreparationTypeDTOMapper: IMapper<PreparationType, PreparationTypeDTO>
    {
        public PreparationTypeDTO Map(PreparationType source)
        {
            return new PreparationTypeDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                       };
        }
    }
}
