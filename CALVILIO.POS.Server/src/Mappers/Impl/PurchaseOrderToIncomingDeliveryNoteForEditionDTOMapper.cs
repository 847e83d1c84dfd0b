/*
 * Pre-fills a new incoming delivery note DTO from a purchase order. The note has Id 0 and an empty
 * supplier document number, and its date is the current time truncated to seconds. Only lines with
 * an outstanding quantity are carried over, each with the remaining amount. Unlike the purchase
 * order edit mapper, this one offers all warehouses and all suppliers, with no per-user filter.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class PurchaseOrderToIncomingDeliveryNoteForEditionDTOMapper(
    IMapper<SupplierDetails, SupplierDetailsDTO> supplierDetailsMapper,
    ISupplierRepository supplierRepository,
    IMapper<Domain.Warehouse.Supplier, SupplierDetailsDTO> supplierMapper,
    IMapper<PurchasedProduct, PurchasedProductDTO> purchasedProductMapper,
    ICompanyRepository companyRepository,
    IMapper<Domain.Restaurant.Company, CompanyDTO> companyMapper,
    IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper,
    IWarehouseRepository warehouseRepository,
    IMapper<Common.Accounting.TaxDelta, TaxDeltaDTO> deltaMapper)
    : IMapper<PurchaseOrder, IncomingDeliveryNoteForEditionDTO>
{
    public IncomingDeliveryNoteForEditionDTO Map(PurchaseOrder source)
    {
        var company = companyRepository.Get();
        var warehouses = warehouseRepository.FindAll().Select(warehouseMapper.Map).ToArray();

        return new IncomingDeliveryNoteForEditionDTO
        {
            Id = 0,
            SupplierDocumentNumber = "",
            Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds(),
            Supplier = supplierDetailsMapper.Map(source.Supplier),
            ExistingWarehouses = warehouses,
            Warehouse = warehouseMapper.Map(source.Warehouse),
            Lines = source.Lines
                .Where(x => Math.Abs(x.OrderedQuantityInPurchaseUnit) > Math.Abs(x.DeliveredQuantityInPurchaseUnit))
                .Select(x => MapLine(source, x, purchasedProductMapper))
                .ToArray(),
            ExistingSuppliers = supplierRepository.FindAll().Select(x => supplierMapper.Map(x)).ToArray(),
            CashDiscount = source.CashDiscount,
            DiscountPercentage = source.DiscountRate * 100,
            Company = companyMapper.Map(company),
            Notes = source.Notes,
            TaxDeltas = source.TaxAdjustment.Select(x => deltaMapper.Map(x)).ToArray()
        };
    }

    /// <summary>
    /// This method is public and static and takes the product mapper as a parameter, so it can be
    /// called without an instance of this mapper.
    /// </summary>
    public static IncomingDeliveryNoteLineForEditionDTO MapLine(PurchaseOrder order, PurchaseOrderLine line, IMapper<PurchasedProduct, PurchasedProductDTO> purchasedProductMapper)
    {
        // QuantityInPurchaseUnit is what remains to deliver, for example 10 ordered minus 4
        // delivered gives 6. Both Id and PurchaseOrderLineId hold the order line's Id.
        // PurchaseOrderReference joins the order Id and the supplier document number, for example
        // 42 and "A-7" give "42/A-7".
        return new IncomingDeliveryNoteLineForEditionDTO
        {
            Id = line.Id,
            Product = purchasedProductMapper.Map(line.Product),
            QuantityInPurchaseUnit = line.OrderedQuantityInPurchaseUnit - line.DeliveredQuantityInPurchaseUnit,
            PricePerPurchaseUnit = line.PricePerPurchaseUnit,
            CashDiscount = line.CashDiscount,
            DiscountPercentage = line.DiscountPercentage,
            PurchaseOrderLineId = line.Id,
            PurchaseOrderReference = $"{order.Id}/{order.SupplierDocumentNumber}",
            HasPurchaseConditionApplied = line.HasPurchaseConditionApplied,
            Notes = line.Notes,
        };
    }
}
