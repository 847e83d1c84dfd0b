/*
 * Holds, for one product id, a total quantity and a total amount, all starting at zero. No average
 * is stored, so a caller dividing TotalAmount by TotalQuantity has to handle a zero quantity,
 * since decimal division by zero throws.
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
    public class AvgPurchasePriceInfoDTO
    {
        public AvgPurchasePriceInfoDTO()
        {
            ProductId = 0;
            TotalQuantity = 0;
            TotalAmount = 0;
        }
        public int ProductId { get; set; }
        public decimal TotalQuantity { get; set; }
        public decimal TotalAmount { get; set; }
    }
}
