/*
 * Builds a list row for a preparation order: id, untranslated name, priority and two request
 * flags, leaving out OnPendingPreparationStartCooking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PreparationOrderToPreparationOrderInListDTOMapper: IMapper<PreparationOrder,PreparationOrderInListDTO>
    {
        public PreparationOrderInListDTO Map(PreparationOrder source)
        {
            return new PreparationOrderInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           Priority = source.Priority,
                           CanBeRequested = source.CanBeRequested,
                           OnRequestedStartPreparation = source.OnRequestedStartPreparation
                       };
        }
    }
}
