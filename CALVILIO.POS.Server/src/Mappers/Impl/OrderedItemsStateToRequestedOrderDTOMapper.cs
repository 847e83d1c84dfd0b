/*
 * Flattens an ordered-items state into a DTO, taking the preparation order's Id, name and
 * requestability from its Order and the requested flag from the state itself.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class OrderedItemsStateToRequestedOrderDTOMapper : 
        IMapper<OrderedItemsState, OrderedItemsStateDTO>
    {
        public OrderedItemsStateDTO Map(OrderedItemsState source)
        {
            return new OrderedItemsStateDTO
            {
                PreparationOrderId = source.Order.Id,
                Name = source.Order.Name,
                CanBeRequested = source.Order.CanBeRequested,
                HasBeenRequested = source.HasBeenRequested
            };
        }
    }
}
