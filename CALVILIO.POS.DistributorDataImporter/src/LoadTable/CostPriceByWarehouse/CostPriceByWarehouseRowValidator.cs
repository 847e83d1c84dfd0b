/*
 * Checks each cost-price row. Product and warehouse must be set, the pair must not repeat an
 * earlier row, and the cost price must be present and not negative. Checking stops at the first
 * missing name or repeat.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.CostPriceByWarehouse
{
    public class CostPriceByWarehouseRowValidator : IRowValidator<CostPriceByWarehouseRow>
    {
        /// <summary>
        /// Keys are the product name followed directly by the warehouse name, compared ignoring
        /// case.
        /// </summary>
        private readonly HashSet<string> productAndWarehouse = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #region Implementation of IRowValidator<in CostPriceByWarehouseRow>

        public bool Validate(CostPriceByWarehouseRow row, List<string> allErrors)
        {
            var newSetErrors = new List<string>();

            ValidateCostPrice(row, newSetErrors);
            
            allErrors.AddRange(newSetErrors);
            return newSetErrors.Count == 0;
        }


        #endregion

        private void ValidateCostPrice(CostPriceByWarehouseRow row, List<string> errors)
        {
            string productName = row.ProductName;
            string warehouseName = row.WarehouseName;

            if (productName == string.Empty)
            {
                errors.Add("El precio de coste de la fila {0} no tiene producto asignado".F(row.RowIndex));
                return;
            }
            if (warehouseName == string.Empty)
            {
                errors.Add("El precio de coste de la fila {0} no tiene almacén asignado".F(row.RowIndex));
                return;
            }
            // A repeated pair is reported and the method returns before the price check, so that
            // row gets no price message.
            if (productAndWarehouse.Contains(productName + warehouseName))
            {
                errors.Add("El precio de coste para el producto '{0}' y almacén '{1}' se encuentra repetido".F(productName, warehouseName));
                return;
            }

            decimal? costPrice = row.CostPrice;
            // Null or negative fails and zero passes, so 0 is accepted and -0.01 is not.
            if (!costPrice.HasValue || costPrice.Value < 0)
            {
                errors.Add("El precio de coste para el producto '{0}' y almacén '{1}' no es válido".F(productName, warehouseName));
            }

            // Stored even when the price failed, so a later row with the same pair is reported as
            // repeated.
            productAndWarehouse.Add(productName + warehouseName);
        }
    }
}
