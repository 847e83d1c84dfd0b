namespace CALVILIO.POS.Common.Restaurant
{
    /// <summary>
    /// The coordinates of an address, as cached for delivery addresses.
    /// </summary>
    public class AddressLocation
    {
        public AddressLocation(decimal latitude, decimal longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public decimal Latitude { get; }
        public decimal Longitude { get; }
    }
}
