/*
 * Geographic point given as decimal latitude and longitude, both 0 by default.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CoordinateDTO
    {
        public CoordinateDTO()
        {
            Latitude = 0;
            Longitude = 0;
        }

        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }
}
