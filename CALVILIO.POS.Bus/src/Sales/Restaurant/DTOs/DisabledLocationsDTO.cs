/*
 * Carries a message and the names of disabled sale locations. Both start empty, never null.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class DisabledLocationsDTO
    {
        public DisabledLocationsDTO()
        {
            Message = string.Empty;
            SaleLocations = new string[0];
        }

        public string Message { get; set; }

        public string[] SaleLocations { get; set; }
    }
}
