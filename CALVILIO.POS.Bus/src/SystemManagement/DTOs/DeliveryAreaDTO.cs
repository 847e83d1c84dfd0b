/*
 * Describes one delivery area as a coordinate array with a delivery time, a shipping cost with its
 * sale format, and a minimum order amount. Id is not set in the constructor and so starts at the
 * int default of 0, like the other numbers.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DeliveryAreaDTO
    {
        public DeliveryAreaDTO()
        {
            Name = "";
            DeliveryTimeInMinutes = 0;
            Coordinates = new CoordinateDTO[] { };
            ShippingCost = 0;
            ShippingSaleFormat = new SaleFormatInListDTO();
            MinOrderAmount = 0;
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public int DeliveryTimeInMinutes { get; set; }
        public CoordinateDTO[] Coordinates { get; set; }
        public decimal ShippingCost { get; set; }
        public SaleFormatInListDTO ShippingSaleFormat { get; set; }
        public decimal MinOrderAmount { get; set; }
    }
}
