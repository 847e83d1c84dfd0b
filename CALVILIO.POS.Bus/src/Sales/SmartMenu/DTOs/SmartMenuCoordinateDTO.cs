/*
 * Latitude and longitude pair, both zero until set; SmartMenuDeliveryAreaDTO keeps an array of
 * these as the points of a delivery area.
 */
namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuCoordinateDTO
{
    public SmartMenuCoordinateDTO()
    {
        Latitude = decimal.Zero;
        Longitude = decimal.Zero;
    }
    
    public decimal Latitude { get; set; }
    public decimal Longitude { get; set; }
}
