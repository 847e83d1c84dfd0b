/*
 * Copies only a preparation order's id, name and priority into a DTO; the request and cooking
 * flags are not carried, and the name is the stored, untranslated one.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PreparationOrderToPreparationOrderDTOMapper: IMapper<PreparationOrder, PreparationOrderDTO>
    {
        public PreparationOrderDTO Map(PreparationOrder source)
        {
            return new PreparationOrderDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           Priority = source.Priority,
                       };
        }
    }
}
