/*
 * Checks barcode rows one by one. Each row needs a product, a size, a color and a barcode, and the
 * barcode may not repeat one seen in an earlier row. Problems for a row are gathered in a local
 * list and then appended to the shared list; the row passes only if it added none.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using System;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.BarcodeBySizeAndColor
{
    public class BarcodeBySizeAndColorRowValidator : IRowValidator<BarcodeBySizeAndColorRow>
    {
        /// <summary>
        /// Barcodes accepted so far by this instance, compared ignoring case, so 'ab12' counts as a
        /// repeat of 'AB12'.
        /// </summary>
        readonly HashSet<string> barcodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #region Implementation of IRowValidator<BarcodeBySizeAndColorRow>

        public bool Validate(BarcodeBySizeAndColorRow row, List<string> errors)
        {
            List<string> rowErrors = new List<string>();
            ValidateProduct(row, rowErrors);
            ValidateSize(row, rowErrors);
            ValidateColor(row, rowErrors);
            // Runs last, so its messages follow the product, size and color ones. It records the
            // barcode even when those earlier checks failed for the row.
            ValidateBarcode(row, rowErrors);
            errors.AddRange(rowErrors);
            return rowErrors.Count == 0;
        }

        private void ValidateBarcode(BarcodeBySizeAndColorRow row, List<string> rowErrors)
        {
            if (!row.HasBarcode)
            {
                rowErrors.Add("El producto '{0}' con talla '{1}' y color '{2}' no tiene asignado código de barras".F(row.ProductName, row.SizeName, row.ColorName));
                return;
            }
            // A repeat is reported and not added again, so only the first row carrying a barcode
            // claims it.
            if (barcodes.Contains(row.Barcode))
            {
                rowErrors.Add("El producto '{0}' tiene el código de barras '{1}' que ya está asignado a otra combinación de producto, talla y color".F(row.ProductName, row.Barcode));
                return;
            }
            barcodes.Add(row.Barcode);
        }

        private void ValidateColor(BarcodeBySizeAndColorRow row, List<string> rowErrors)
        {
            if (!row.HasColor)
            {
                rowErrors.Add("El código de barras para el producto '{0}' no tiene asociado ningún color".F(row.ProductName));
            }
        }

        private void ValidateSize(BarcodeBySizeAndColorRow row, List<string> rowErrors)
        {
            if (!row.HasSize)
            {
                rowErrors.Add("El código de barras para el producto '{0}' no tiene asociado ninguna talla".F(row.ProductName));
            }
        }

        private void ValidateProduct(BarcodeBySizeAndColorRow row, List<string> rowErrors)
        {
            if (!row.HasProduct)
            {
                rowErrors.Add("El código de barras de la fila {0} no está asociado a ningún producto".F(row.RowIndex));
            }
        }

        #endregion
    }
}
