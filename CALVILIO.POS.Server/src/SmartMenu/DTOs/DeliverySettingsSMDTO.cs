/*
 * Delivery settings extend the take-out settings with an array of areas. Each area has its own
 * list of latitude/longitude points, minimum order amount, delivery time in minutes and shipping
 * cost.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class CoordinateSMDTO
    {
        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }
    }

    /// <summary>
    /// Same shape as CoordinateSMDTO but a separate type, so the two cannot be swapped in code.
    /// </summary>
    public class AddressLocationSMDTO
    {
        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }
    }

    public class DeliveryAreaSMDTO
    {
        public int Id { get; set; }

        public decimal MinOrderAmount { get; set; }

        public int DeliveryTimeInMinutes { get; set; }

        public decimal ShippingCost { get; set; }

        public CoordinateSMDTO[] Coordinates { get; set; }
    }

    public class DeliverySettingsSMDTO : TakeOutSettingsSMDTO
    {
        public DeliveryAreaSMDTO[] Areas { get; set; }
    }
}
