/*
 * One counted line, pairing a stocked product with its quantity. Product starts as an empty
 * StockedProductDTO, so it is not null on a fresh instance.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class InventoryCountLineDTO
    {
        public InventoryCountLineDTO()
        {
            Id= 0;
            Product = new StockedProductDTO();
            Quantity = 0;
        }

        public int Id { get; set; }
        public StockedProductDTO Product { get; set; }
        public decimal Quantity { get; set; }
    }
}
