/*
 * Turns a purchase order edit DTO into a PurchaseOrder domain object, either a new one or one
 * already stored. An Id of 0 creates a fresh order whose serial number comes from the chosen
 * warehouse's purchase order series; any other Id loads the stored order through
 * GetForModification. Header fields are then overwritten from the DTO. The order's lines are
 * reconciled against the DTO's lines: stored lines the DTO no longer lists are removed, lines with
 * Id 0 are added, and the rest are updated in place. Sizes and colors are loaded once and shared
 * by every BuildProduct call.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class PurchaseOrderForEditionDTOToPurchaseOrderMapper(
    IPurchaseOrderRepository repository,
    IWarehouseRepository warehouseRepository,
    IMapper<SupplierDetailsDTO, SupplierDetails> mapper,
    ISystemOfMeasurementRepository systemUnitsRepository,
    ISizeRepository sizeRepository,
    IColorRepository colorRepository)
    : IMapper<PurchaseOrderForEditionDTO, PurchaseOrder>
{
    public PurchaseOrder Map(PurchaseOrderForEditionDTO dto)
    {
        var warehouse = warehouseRepository.FindById(dto.Warehouse.Id);
        var allSizes = sizeRepository.FindAll().ToArray();
        var allColors = colorRepository.FindAll().ToArray();

        var supplier = mapper.Map(dto.Supplier);

        var actual = dto.Id == 0
            ? new PurchaseOrder(warehouse.PurchaseOrderSerie.GenerateSerialNumber(), dto.OrderDate, supplier, warehouse, dto.SupplierDocumentNumber)
            : repository.GetForModification(dto.Id);

        actual.CashDiscount = dto.CashDiscount;
        // The DTO carries a percentage and the domain stores a fraction, so 15 becomes 0.15.
        actual.DiscountRate = dto.DiscountPercentage / 100m;
        actual.OrderDate = dto.OrderDate;
        actual.DeliveryDate = dto.DeliveryDate;
        actual.SupplierDocumentNumber = dto.SupplierDocumentNumber.Trim();
        actual.Supplier = supplier;
        actual.Notes = dto.Notes;
        actual.Warehouse = warehouse;

        // A snapshot of the lines taken before any removal or addition. Removing from the order
        // does not disturb this enumeration, and the lines added below never appear in it.
        var currentLines = actual.Lines.ToList();
        // A stored line is deleted when no DTO line has its Id. A DTO that lists no lines at all
        // empties the order.
        var linesToDelete = currentLines.Where(x => dto.Lines.All(nl => nl.Id != x.Id));
        foreach (var lineToDelete in linesToDelete)
        {
            actual.Remove(lineToDelete);
        }

        var newLines = dto.Lines.Where(line => line.Id == 0);
        var existing = dto.Lines.Where(line => line.Id != 0);

        foreach (var newLine in newLines)
        {
            actual.AddLine(
                BuildProduct(newLine.Product, allSizes, allColors),
                newLine.OrderedQuantityInPurchaseUnit, 0,
                newLine.PricePerPurchaseUnit,
                newLine.CashDiscount,
                newLine.DiscountPercentage / 100,
                newLine.HasPurchaseConditionApplied,
                newLine.Notes);
        }

        foreach (var newLine in existing)
        {
            // Single throws if a nonzero DTO line Id matches no line that the order held before
            // this call.
            var existingLine = currentLines.Single(x => x.Id == newLine.Id);
            existingLine.Product = BuildProduct(newLine.Product, allSizes, allColors);
            existingLine.CashDiscount = newLine.CashDiscount;
            // Converts the line's percentage to a rate, as the header does, for example 10 to 0.1.
            existingLine.DiscountRate = newLine.DiscountPercentage / 100;
            existingLine.OrderedQuantityInPurchaseUnit = newLine.OrderedQuantityInPurchaseUnit;
            existingLine.PricePerPurchaseUnit = newLine.PricePerPurchaseUnit;
            existingLine.HasPurchaseConditionApplied = newLine.HasPurchaseConditionApplied;
            existingLine.Notes = newLine.Notes;
        }

        // Replaces the order's tax adjustment with the DTO's deltas, each rebuilt field by field
        // as a TaxDelta.
        actual.SetTaxAdjustment(dto.TaxDeltas.Select(x => new TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)).ToArray());

        return actual;
    }

    private PurchasedProduct BuildProduct(PurchasedProductDTO product, Size[] sizes, Color[] colors)
    {
        // A size or color Id that is not in the loaded list falls back to Size.Null or Color.Null.
        // A duplicate Id would make SingleOrDefault throw.
        var size = sizes.SingleOrDefault(s => s.Id == product.Size.Id) ?? Size.Null;
        var color = colors.SingleOrDefault(c => c.Id == product.Color.Id) ?? Color.Null;
        // The unit is found in two steps: first the system of measurement that contains the unit
        // Id, then the unit within that system.
        var purchaseUnit = systemUnitsRepository.GetSystemByUnit(product.Unit.Id).GetUnit(product.Unit.Id);

        return new PurchasedProduct(
            product.Id,
            product.Name,
            product.VatId, product.VatRate,
            product.SurchargeRate,
            purchaseUnit,
            product.SupplierReference,
            size, color);
    }
}
