/*
 * Delivery zone given as an array of coordinates, with its shipping cost, minimum order amount and
 * delivery time in minutes. The numbers start at zero and the coordinate array starts empty.
 */
namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuDeliveryAreaDTO
{
    public SmartMenuDeliveryAreaDTO()
    {
        Id = 0;
        Coordinates = [];
        ShippingCost = decimal.Zero;
        MinOrderAmount = decimal.Zero;
        DeliveryTimeInMinutes = 0;
    }

    public int Id { get; set; }
    public SmartMenuCoordinateDTO[] Coordinates { get; set; }
    public decimal ShippingCost { get; set; }
    public decimal MinOrderAmount { get; set; }
    public int DeliveryTimeInMinutes { get; set; }
}
