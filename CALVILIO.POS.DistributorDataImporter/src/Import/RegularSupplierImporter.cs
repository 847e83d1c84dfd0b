/*
 * Creates regular supplier links between purchased products and suppliers named in the import
 * rows. Product and supplier are matched by exact name among non-deleted records. A link is saved
 * only when that pair has none yet, so rows for existing pairs change nothing. A missing record or
 * a non-purchase product throws an ArgumentException, and no later rows are processed.
 */
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class RegularSupplierImporter(IRegularSupplierRepository regularSupplierRepository) : IImporter
{

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        ImportRegularSuppliers(data.GetRegularSuppliers(), tracker);
    }

    private void ImportRegularSuppliers(IEnumerable<RegularSupplierRow> rows, GlobalProgressTracker tracker)
    {
        foreach (var regularSupplier in rows)
        {
            tracker.DescribeCurrentItemInProgress("Proveedor habitual : {0} - {1}", regularSupplier.SupplierName, regularSupplier.ProductName);
            var product = GetProductByName(regularSupplier.ProductName);
            // Only products with purchase origin can have regular suppliers.
            if (product.Origin != ProductOrigin.Purchase)
            {
                throw new ArgumentException("El producto '" + product.Name + "' no está configurado como Compra a Proveedor por lo que no se puede  configurar en los Proveedores Habituales");
            }
            var supplier = GetSupplierByName(regularSupplier.SupplierName);

            // Existing links are left untouched, so repeated rows or reimports add no duplicates.
            if (!ExistRegularSupplierLine(product, supplier))
            {
                regularSupplierRepository.Save(new RegularSupplier(product, supplier, 500));
            }
        }
    }

    private Product GetProductByName(string productName)
    {
        return UnitOfWork.CurrentSession.Query<Product>().FirstOrDefault(x => x.Name == productName && x.DeletionDate == null)
                    ?? throw new ArgumentException("El producto '" + productName + "' indicado en Proveedores Habituales no existe");
    }

    private Supplier GetSupplierByName(string supplierName)
    {
        return UnitOfWork.CurrentSession.Query<Supplier>().FirstOrDefault(x => x.FiscalName == supplierName && x.DeletionDate == null)
            ?? throw new ArgumentException("El proveedor '" + supplierName + "' indicado en Proveedores Habituales no existe");
    }

    /// <summary>
    /// A link exists when the repository finds one for this product and supplier id pair.
    /// </summary>
    private bool ExistRegularSupplierLine(Product product, Supplier supplier)
    {
        return regularSupplierRepository.FindBy(product.Id, supplier.Id) != null;
    }
}
