/*
 * Imports suppliers keyed by fiscal name. Each row finds the live supplier with the same
 * FiscalName, or builds and saves a new one from the row. Only the text columns that are non-empty
 * and the flags that have a value are then written over it. The address is always rebuilt, and the
 * session is flushed per row. A CIF already held by another live supplier with a different fiscal
 * name throws a localized ArgumentException.
 */
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Warehouse;
using NHibernate.Linq;
using Persistence = CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
    public class SupplierImporter : IImporter
    {
        public void Import(DataToImport data, GlobalProgressTracker tracker)
        {
            foreach (SupplierRow row in data.GetSuppliers())
            {
                tracker.DescribeCurrentItemInProgress("Proveedor: {0}", row.FiscalName);

                // A new supplier already carries every row value from its constructor, and the
                // setters below apply them again. For an existing supplier, only the non-empty
                // columns change.
                Supplier supplier = CreateOrGetSupplier(row);

                SetIfNotEmpty(row.BusinessName, x => supplier.BusinessName = x);
                SetIfNotEmpty(row.FiscalName, x => supplier.FiscalName = x);
                // Suppliers with this row's FiscalName are left out of the check, so re-importing
                // a supplier's own CIF passes. If live supplier "B" holds CIF X and row "A" also
                // carries X, the import throws.
                SetIfNotEmpty(row.CIF, x =>
                {
                    Supplier supplierWithSameCIF = Persistence.UnitOfWork.CurrentSession.Query<Supplier>().FirstOrDefault(s => !string.Equals(row.FiscalName, s.FiscalName) && s.Cif == x && s.DeletionDate == null);

                    if (supplierWithSameCIF != null)
                    {
                        throw new System.ArgumentException(Localize.Text(Res.Msg.MSG_CANNOT_IMPORT_SUPPLIER_WITH_REPEATED_CIF, row.CIF));
                    }

                    supplier.Cif = x;
                });
                SetIfNotEmpty(row.Phone, x => supplier.Telephone = x);
                SetIfNotEmpty(row.Email, x => supplier.Email = x);
                SetIfNotEmpty(row.Web, x => supplier.Web = x);

                // The address is replaced on every row, and any part the row leaves empty becomes
                // "". A row with only City therefore clears the existing street, region and zip
                // code.
                string street = "";
                string city = "";
                string region = "";
                string zipCode = "";

                SetIfNotEmpty(row.Street, x => street = x);
                SetIfNotEmpty(row.City, x => city = x);
                SetIfNotEmpty(row.Region, x => region = x);
                SetIfNotEmpty(row.ZipCode, x => zipCode = x);

                supplier.Address = new Address(street, city, region, zipCode);

                SetIfNotEmpty(row.AccountCode, x => supplier.AccountCode = x);
                SetIfNotEmpty(row.AccountCode, x => supplier.AccountCode = x);
                SetIfNotEmpty(row.Notes, x => supplier.Notes = x);

                // Null flags leave the supplier's current setting as it is.
                if (row.HidePrices.HasValue)
                {
                    supplier.HidePrices = row.HidePrices.Value;
                }

                if (row.ApplySurcharge.HasValue)
                {
                    supplier.ApplySurcharge = row.ApplySurcharge.Value;
                }

                if (row.ShowSupplierProductsInPurchaseDocumentOnly.HasValue)
                {
                    supplier.ShowSupplierProductsInPurchaseDocumentOnly = row.ShowSupplierProductsInPurchaseDocumentOnly.Value;
                }

                if (row.WarnIfPurchaseDocumentAlreadtExists.HasValue)
                {
                    supplier.WarnIfPurchaseDocumentAlreadyExists = row.WarnIfPurchaseDocumentAlreadtExists.Value;
                }

                Persistence.UnitOfWork.CurrentSession.Flush();
            }
        }

        private static void SetIfNotEmpty(string value, System.Action<string> setValue)
        {
            if (!string.IsNullOrEmpty(value))
            {
                setValue(value);
            }
        }

        /// <summary>
        /// Matches the first non-deleted supplier with exactly this fiscal name. When creating, a
        /// null ApplySurcharge becomes false, and the new supplier is saved to the session.
        /// </summary>
        private Supplier CreateOrGetSupplier(SupplierRow row)
        {
            Supplier supplier = Persistence.UnitOfWork.CurrentSession.Query<Supplier>().FirstOrDefault(x => x.FiscalName == row.FiscalName && x.DeletionDate == null);

            if (supplier != null)
            {
                return supplier;
            }

            supplier = new Supplier(row.CIF, row.FiscalName, row.BusinessName, row.Web, row.Email, row.Phone, (row.ApplySurcharge.HasValue && row.ApplySurcharge.Value), new Address(row.Street, row.City, row.Region, row.ZipCode));
            Persistence.UnitOfWork.CurrentSession.Save(supplier);
            return supplier;
        }
    }
}
