/*
 * Stores purchase conditions (price, discount and cash discount for a unit, date range and
 * optional warehouse) on the regular supplier that links a named product to a named supplier. Each
 * row resolves product, supplier, link, warehouse and unit, and an ArgumentException is thrown on
 * the first lookup or check that fails. The link's whole condition list is read, edited in memory,
 * written back, saved and flushed before the next row.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class PurchaseConditionImporter(
    ISystemOfMeasurementRepository systemOfMeasurementRepository,
    IRegularSupplierRepository regularSupplierRepository) : IImporter
{

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        ImportPurchaseConditions(data.GetPurchaseConditionRows(), tracker);
    }

    private void ImportPurchaseConditions(IEnumerable<PurchaseConditionRow> rows, GlobalProgressTracker tracker)
    {
        // Rows give the discount as a percentage, and dividing by this factor stores it as a
        // fraction, so 15 becomes 0.15.
        const int PERCENTAGE_FACTOR = 100;
        foreach (var condition in rows)
        {
            tracker.DescribeCurrentItemInProgress("Condiciones comerciales : {0} - {1}", condition.SupplierName, condition.ProductName);
            var product = GetProduct(condition.ProductName);
            // Only products bought from a supplier can carry purchase conditions; the exception
            // leaves all later rows unprocessed.
            if (product.Origin != ProductOrigin.Purchase)
            {
                throw new ArgumentException("El producto '" + product.Name + "' no está configurado como Compra a Proveedor por lo que no se puede  configurar en las Condiciones Comerciales");
            }
            var supplier = GetSupplier(condition.SupplierName);
            var regularSupplier = GetRegularSupplier(product, supplier);
            // A missing or empty warehouse name gives a condition with no warehouse; a named
            // warehouse must exist.
            var warehouse = string.IsNullOrEmpty(condition.WarehouseName) ? null : GetWarehouse(condition.WarehouseName);
            var unit = GetUnit(product, condition.Unit);
            AssertDatesAreValid(condition.FromDate, condition.ToDate);

            // SetPurchaseConditions takes the whole array, so the current set is copied into a
            // list, edited and written back.
            var conditions = regularSupplier.GetPurchaseConditions().ToList();
            var fromDate = condition.FromDate!.Value;
            var toDate = condition.ToDate!.Value;
            // A condition matches only when unit, both dates and warehouse all agree; the
            // null-propagating comparison lets two warehouse-less conditions match, but never a
            // warehouse-less row with a warehouse-specific one.
            var idx = conditions.FindIndex(x => x.Unit.Id == unit.Id && x.FromDate == fromDate && x.ToDate == toDate && x.Warehouse?.Id == warehouse?.Id);
            // No match appends a new condition and a match replaces it in place, so the same key
            // imported twice keeps the last row's values. A missing price, discount or cash
            // discount becomes 0; a null discount stays null through the division.
            if (idx < 0)
            {
                conditions.Add(new PurchaseCondition(
                    warehouse,
                    unit,
                    condition.Price ?? 0,
                    (condition.DiscountPercentage / PERCENTAGE_FACTOR) ?? 0,
                    condition.CashDiscount ?? 0,
                    fromDate,
                    toDate
                ));
            }
            else
            {
                conditions[idx] = new PurchaseCondition(
                    warehouse,
                    unit,
                    condition.Price ?? 0,
                    (condition.DiscountPercentage / PERCENTAGE_FACTOR) ?? 0,
                    condition.CashDiscount ?? 0,
                    fromDate,
                    toDate
                );
            }
            regularSupplier.SetPurchaseConditions(conditions.ToArray());

            regularSupplierRepository.Save(regularSupplier);

            // Each row's changes are flushed before the next row is processed.
            UnitOfWork.CurrentSession.Flush();
        }
    }


    /// <summary>
    /// Missing dates or equal dates pass; only a from date strictly later than the to date is
    /// rejected.
    /// </summary>
    private void AssertDatesAreValid(DateTime? rowFromDate, DateTime? rowUntilDate)
    {
        if (rowFromDate != null && rowUntilDate != null && rowFromDate > rowUntilDate)
        {
            throw new ArgumentException("La fecha 'Desde' no puede ser posterior que la fecha 'Hasta' en Condiciones Comerciales");
        }
    }

    /// <summary>
    /// Matches by exact fiscal name, skipping soft-deleted suppliers; with several matches the
    /// first returned wins.
    /// </summary>
    private Supplier GetSupplier(string name)
    {
        return UnitOfWork.CurrentSession.Query<Supplier>().FirstOrDefault(x => x.FiscalName == name && x.DeletionDate == null)
            ?? throw new ArgumentException("El proveedor '" + name + "' indicado en Condiciones Comerciales no existe");
    }

    private Product GetProduct(string name)
    {
        return UnitOfWork.CurrentSession.Query<Product>().FirstOrDefault(x => x.Name == name && x.DeletionDate == null)
            ?? throw new ArgumentException("El producto '" + name + "' indicado en Condiciones Comerciales no existe");
    }

    private Domain.Warehouse.Warehouse GetWarehouse(string name)
    {
        return UnitOfWork.CurrentSession.Query<Domain.Warehouse.Warehouse>().FirstOrDefault(x => x.Name == name && x.DeletionDate == null)
            ?? throw new ArgumentException("El almacén '" + name + "' indicado en Condiciones Comerciales no existe");
    }

    /// <summary>
    /// The unit must belong to the system of measurement of the product's stock unit, and the name
    /// comparison is exact, so a differently cased or null name fails.
    /// </summary>
    private UnitOfMeasurement GetUnit(Product product, string? unitName)
    {
        var systemOfMeasurementProduct = systemOfMeasurementRepository.GetSystemByUnit(product.StockUnit.Id) ?? throw new ArgumentException(
                    $"El Sistema de medida de la unidad de medida '{product.StockUnit.Id}' indicado en Condiciones Comerciales no existe");

        return systemOfMeasurementProduct.GetAllUnits().FirstOrDefault(x => x.Name == unitName)
            ?? throw new ArgumentException($"La Unidad de Medida '{unitName}' indicado en Condiciones Comerciales no existe{systemOfMeasurementProduct.Name}'");
    }

    private RegularSupplier GetRegularSupplier(Product product, Supplier supplier)
    {
        return regularSupplierRepository.FindBy(product.Id, supplier.Id)
        ?? throw new ArgumentException($"El proveedor habitual '{product.Name}' - '{supplier.FiscalName}' indicado en Condiciones Comerciales no existe");
    }
}
