/*
 * Builds the edit DTO for a purchase order as seen by one user. The warehouse and supplier lists
 * offered for selection come only from what the data service returns for that user Id, while the
 * order's own supplier and warehouse are mapped directly. Each order line is mapped by MapLine,
 * and company details are added to the result.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class PurchaseOrderForEditionMapper(
    IMapper<SupplierDetails, SupplierDetailsDTO> supplierDetailsMapper,
    IMapper<Domain.Warehouse.Supplier, SupplierDetailsDTO> supplierMapper,
    IMapper<PurchasedProduct, PurchasedProductDTO> purchasedProductMapper,
    ICompanyRepository companyRepository,
    IMapper<Domain.Restaurant.Company, CompanyDTO> companyMapper,
    IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper,
    IDataByUserService dataService,
    IMapper<SerialNumber, SerialNumberDTO> serialMapper,
    IMapper<Common.Accounting.TaxDelta, TaxDeltaDTO> deltaMapper) : IPurchaseOrderForEditionMapper
{
    public PurchaseOrderForEditionDTO Map(PurchaseOrder source, int userId)
    {
        var company = companyRepository.Get();
        // Both option lists are materialised to arrays, so each data service query runs once per
        // call.
        var warehouses =  dataService.GetWarehousesBy(userId).Select(warehouseMapper.Map).ToArray();
        var existingSuppliers =  dataService.GetSuppliersBy(userId).Select(supplierMapper.Map).ToArray();

        // DiscountPercentage multiplies the stored rate by 100, the inverse of the division done
        // when the DTO is mapped back. An order without a SerialNumber gets an empty
        // SerialNumberDTO instead of null.
        return new PurchaseOrderForEditionDTO
        {
            Id = source.Id,
            SupplierDocumentNumber = source.SupplierDocumentNumber,
            OrderDate = source.OrderDate,
            DeliveryDate = source.DeliveryDate,
            Status = source.Status,
            Supplier = supplierDetailsMapper.Map(source.Supplier),
            ExistingWarehouses = warehouses,
            Warehouse = warehouseMapper.Map(source.Warehouse),
            Lines = source.Lines.Select(MapLine).ToArray(),
            ExistingSuppliers = existingSuppliers,
            CashDiscount = source.CashDiscount,
            DiscountPercentage = source.DiscountRate * 100,
            Company = companyMapper.Map(company),
            Notes = source.Notes,
            SerialNumber = source.SerialNumber != null ? serialMapper.Map(source.SerialNumber) : new SerialNumberDTO(),
            TaxDeltas = source.TaxAdjustment.Select(deltaMapper.Map).ToArray()
        };
    }

    /// <summary>
    /// Copies both the ordered and the delivered quantity, so the edit view shows how much of each
    /// line has already been received.
    /// </summary>
    private PurchaseOrderLineForEditionDTO MapLine(PurchaseOrderLine line)
    {
        return new PurchaseOrderLineForEditionDTO
        {
            Id = line.Id,
            Product = purchasedProductMapper.Map(line.Product),
            OrderedQuantityInPurchaseUnit = line.OrderedQuantityInPurchaseUnit,
            DeliveredQuantityInPurchaseUnits = line.DeliveredQuantityInPurchaseUnit,
            PricePerPurchaseUnit = line.PricePerPurchaseUnit,
            CashDiscount = line.CashDiscount,
            DiscountPercentage = line.DiscountPercentage,
            HasPurchaseConditionApplied = line.HasPurchaseConditionApplied,
            Notes = line.Notes
        };
    }
}
