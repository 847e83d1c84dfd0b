/*
 * Read queries for take-out data: delivery persons and orders grouped by time within a date range,
 * plus a new order count.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services;

public interface ITakeOutOrdersDAO
{
    /// <summary>
    /// The POS filter is a Maybe, so it can be absent.
    /// </summary>
    IEnumerable<DeliveryPersonDTO> GetDeliveryPersons(DateTime from, DateTime to, Maybe<int[]> posIds);
    IEnumerable<TakeOutOrdersByTimeDTO> GetByTime(DateTime from, DateTime to);
    int GetNewOrderCount();
}
