/*
 * Describes the stock of one product at one warehouse and location, together with the product's
 * size and color.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class CurrentStockDTO
    {
        public CurrentStockDTO()
        {
            ProductId = 0;
            ProductName = "";
            Stock = 0;
            Location = "";
            WarehouseName = "";
            // Size and Color start as fresh empty objects, so a new instance can be dereferenced
            // without null checks. WarehouseId has no initializer and stays at its default of
            // zero.
            Size = new SizeDTO();
            Color = new ColorDTO();
        }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal Stock { get; set; }
        public string Location { get; set; }
        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public SizeDTO Size { get; set; }
        public ColorDTO Color { get; set; }
    }
}
