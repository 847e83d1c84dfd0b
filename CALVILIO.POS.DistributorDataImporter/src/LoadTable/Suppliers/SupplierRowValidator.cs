/*
 * Checks supplier sheet rows one at a time. Each row needs a fiscal name and a CIF, and neither
 * value may repeat one seen earlier by the same instance. Validate runs the four checks into a
 * local list, records the row's values in the two sets, then appends the messages to the shared
 * list. Because the sets persist across calls, each result depends on the rows validated before
 * it.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Suppliers
{
    public class SupplierRowValidator : IRowValidator<SupplierRow>
    {
        /// <summary>
        /// Fiscal names and CIFs must each be unique among rows of this sheet, case-insensitively.
        /// </summary>
        private readonly HashSet<string> supplierFiscalNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> supplierCIFs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool Validate(SupplierRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmptyFiscalName(row, errors);
            NonEmptyCIF(row, errors);
            // Checked before adding the current row, so only the second and later occurrences are
            // reported.
            UniqueFiscalName(row, supplierFiscalNames, errors);
            UniqueCIF(row, supplierCIFs, errors);
            // The values are added even when this row failed, so a later repeat of a rejected row
            // is still reported.
            supplierFiscalNames.Add(row.FiscalName);
            supplierCIFs.Add(row.CIF);
            
            // Errors are gathered locally so the return value reflects only this row, not messages
            // already in allErrors.
            allErrors.AddRange(errors);
            return !errors.Any();
        }

        private static void UniqueFiscalName(SupplierRow row, IEnumerable<string> allValues, ICollection<string> errors)
        {
            // Any with IsSqlEqualTo scans every stored value, so a match follows that extension's
            // comparison rather than the set's own comparer.
            if (allValues.Any(x => x.IsSqlEqualTo(row.FiscalName)))
            {
                errors.Add("El Nombre Fiscal de proveedor '{0}' se encuentra repetido".F(row.FiscalName));
            }
        }
        private static void UniqueCIF(SupplierRow row, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(row.CIF)))
            {
                errors.Add("El CIF de proveedor '{0}' se encuentra repetido".F(row.CIF));
            }
        }       

        private static void NonEmptyCIF(SupplierRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.CIF))
            {
                // The message cites the row index because there is no CIF to name the supplier by.
                errors.Add("La fila {0} contiene un proveedor sin CIF".F(row.RowIndex));
            }
        }

        private static void NonEmptyFiscalName(SupplierRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.FiscalName))
            {
                errors.Add("La fila {0} contiene un proveedor sin Nombre Fiscal".F(row.RowIndex));
            }
        }
    }
}
