/*
 * One order line: a product and a decimal quantity, so fractional amounts fit.
 */
using System.Text.Json.Serialization;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class OrderLineSMDTO
    {
        /// <summary>
        /// Starts with an empty product and quantity 0, so Product is not null unless someone
        /// assigns null to it.
        /// </summary>
        public OrderLineSMDTO()
        {
            Product = new OrderedProductSMDTO();
            Quantity = 0;
        }

        public OrderedProductSMDTO Product { get; set; }

        public decimal Quantity { get; set; }
    }
}
