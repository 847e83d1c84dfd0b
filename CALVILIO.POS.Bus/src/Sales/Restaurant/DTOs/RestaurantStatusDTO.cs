/*
 * Groups sale center statuses and maps as two arrays, each starting empty rather than null.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class RestaurantStatusDTO
    {
        public RestaurantStatusDTO()
        {
            SaleCenters = new SaleCenterStatusDTO[0];
            Maps = new MapDTO[0];
        }

        public SaleCenterStatusDTO[] SaleCenters { get; set; }
        public MapDTO[] Maps { get; set; }
    }
}
