namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// Delivery address of an order; Geolocation is null when the customer gave none.
	/// </summary>
	public class DeliveryAddressSMDTO
    {
        public string Street { get; set; }

        public string City { get; set; }

        public string Region { get; set; }

        public string ZipCode { get; set; }

        public GeolocationSMDTO Geolocation { get; set; }

        public int? AreaId { get; set; }
    }
}
