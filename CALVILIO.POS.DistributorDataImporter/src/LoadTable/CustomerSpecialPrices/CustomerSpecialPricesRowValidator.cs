/*
 * Checks each special-price row. It needs a customer and a sale format, each given Main, Addin or
 * MenuItem price must be zero or more, and the customer and sale-format pair may not repeat an
 * earlier row. All checks run, so a row can gather several messages before they are appended.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.CustomerSpecialPrices
{
    public class CustomerSpecialPricesRowValidator : IRowValidator<CustomerSpecialPriceRow>
    {
        /// <summary>
        /// Uses the default, case-sensitive comparer; the keys are lower-cased before use instead.
        /// </summary>
        private readonly HashSet<string> keys = new HashSet<string>();

        public bool Validate(CustomerSpecialPriceRow row, List<string> errors)
        {
            var rowErrors = new List<string>();
            ValidateCustomer(row, rowErrors);
            ValidateProduct(row, rowErrors);
            ValidatePrice(row, rowErrors);
            ValidateDuplicateKey(row, rowErrors);
            errors.AddRange(rowErrors);
            return rowErrors.Count == 0;
        }

        private void ValidateDuplicateKey(CustomerSpecialPriceRow row, List<string> rowErrors)
        {
            // The '%%%' separator keeps 'ab' + 'c' apart from 'a' + 'bc'. For example, customer
            // 'Bar Sol' with format 'Caja' gives 'bar sol%%%caja'.
            var key = string.Format("{0}%%%{1}", row.CustomerName, row.SaleFormatName).ToLower();
            if (keys.Contains(key))
            {
                rowErrors.Add("El precio especial de la fila {0} está asociado a una combinación de cliente-formato repetida" .F(row.RowIndex));
            }
            // Added on every row, even on a repeat or on a row missing its customer or format.
            keys.Add(key);
        }

        private void ValidateProduct(CustomerSpecialPriceRow row, List<string> rowErrors)
        {
            if (!row.HasSaleFormat)
            {
                rowErrors.Add("El precio especial de la fila {0} no está asociado a ningún formato".F(row.RowIndex));
            }
        }

        private void ValidateCustomer(CustomerSpecialPriceRow row, List<string>rowErrors)
        {
            if (!row.HasCustomer)
            {
                rowErrors.Add("El precio especial de la fila {0} no está asociado a ningún cliente".F(row.RowIndex));
            }
        }

        /// <summary>
        /// A null price is unset and passes. Each negative price adds its own identical message, so
        /// a row with negative Main and Addin prices reports twice.
        /// </summary>
        private void ValidatePrice(CustomerSpecialPriceRow row, List<string> rowErrors)
        {
            if (row.Main != null)
            {
                if (row.Main.Value < 0)
                {
                    rowErrors.Add("El precio especial de la fila {0} debe ser mayor o igual que cero" .F(row.RowIndex));
                }
            }
            if (row.Addin != null)
            {
                if (row.Addin.Value < 0)
                {
                    rowErrors.Add("El precio especial de la fila {0} debe ser mayor o igual que cero" .F(row.RowIndex));
                }
            }
            if (row.MenuItem != null)
            {
                if (row.MenuItem.Value < 0)
                {
                    rowErrors.Add("El precio especial de la fila {0} debe ser mayor o igual que cero" .F(row.RowIndex));
                }
            }
            
        }
    }
}
