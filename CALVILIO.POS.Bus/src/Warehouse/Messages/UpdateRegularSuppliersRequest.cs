/*
 * Request pairing one supplier with an array of purchased products. Supplier starts as an empty
 * SupplierDetailsDTO and Products as an empty array, so neither is null on a fresh instance.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class UpdateRegularSuppliersRequest : AbstractMessage
    {
        public UpdateRegularSuppliersRequest()
        {
            Supplier = new SupplierDetailsDTO();
            Products = new PurchasedProductDTO[0];
        }

        public SupplierDetailsDTO Supplier { get; set; }
        public PurchasedProductDTO[] Products { get; set; }
    }
}
