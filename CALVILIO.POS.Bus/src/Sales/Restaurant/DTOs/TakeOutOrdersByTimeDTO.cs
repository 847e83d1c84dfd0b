/*
 * Counts delivery and take-away orders for one point in time; both counts are zero and Time is
 * MinValue by default.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class TakeOutOrdersByTimeDTO
{
    public TakeOutOrdersByTimeDTO()
    {
        Time = DateTime.MinValue;
        DeliveryCount = 0;
        TakeAwayCount = 0;
    }

    public DateTime Time { get; set; }
    public int DeliveryCount { get; set; }
    public int TakeAwayCount { get; set; }
}
