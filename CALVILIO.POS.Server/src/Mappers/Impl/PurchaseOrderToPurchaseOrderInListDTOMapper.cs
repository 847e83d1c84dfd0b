/*
 * Flattens a purchase order into a row for order lists. It copies identifiers, dates, status and
 * amounts, and reduces the warehouse and supplier to their id and a display name.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PurchaseOrderToPurchaseOrderInListDTOMapper : IMapper<PurchaseOrder, PurchaseOrderInListDTO>
    {
        public PurchaseOrderInListDTO Map(PurchaseOrder source)
        {
            // The supplier is shown by its fiscal name. SerialNumber, Warehouse, Supplier and
            // Amount are dereferenced directly, so a null in any of them throws
            // NullReferenceException.
            return new PurchaseOrderInListDTO
            {
                Id = source.Id,
                DeliveryDate = source.DeliveryDate,
                OrderDate = source.OrderDate,
                Status = source.Status,
                Serie = source.SerialNumber.SerieName,
                Number = source.SerialNumber.Number,
                Warehouse = source.Warehouse.Name,
                WarehouseId = source.Warehouse.Id,
                GrossAmount = source.Amount.Gross,
                NetAmount = source.Amount.Net,
                SupplierDocumentNumber = source.SupplierDocumentNumber,
                SupplierId = source.Supplier.Id,
                SupplierName = source.Supplier.FiscalName,
            };
        }
    }
}
