namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// Coordinates of a delivery address.
	/// </summary>
	public class GeolocationSMDTO
    {
        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }
    }
}
