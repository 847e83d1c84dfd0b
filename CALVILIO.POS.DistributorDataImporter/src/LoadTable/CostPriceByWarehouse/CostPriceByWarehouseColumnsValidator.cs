/*
 * Checks that the cost-price table has product, warehouse and cost-price columns, and that the
 * cost-price column is compatible with double. Every missing column is reported, not just the
 * first.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using System.Data;
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.CostPriceByWarehouse
{
    public class CostPriceByWarehouseColumnsValidator : IColumnsValidator<CostPriceByWarehouseRow>
    {
        public bool Validate(DataTable table, List<string> errors)
        {
            var newSetErrors = new List<string>();
            if (!table.Columns.Contains(CostPriceByWarehouseColumn.PRODUCT))
            {
                newSetErrors.Add("La lista de precios de coste debe incluir la columna Producto");
            }
            if (!table.Columns.Contains(CostPriceByWarehouseColumn.WAREHOUSE))
            {
                newSetErrors.Add("La lista de precios de coste debe incluir la columna Almacén");
            }
            if (!table.Columns.Contains(CostPriceByWarehouseColumn.COST_PRICE))
            {
                newSetErrors.Add("La lista de precios de coste debe incluir la columna Precio Coste");
            }
           
            // The type check runs only when the column exists, so a missing cost-price column
            // yields one message, not two.
            if (table.Columns.Contains(CostPriceByWarehouseColumn.COST_PRICE) 
                && !table.Columns[CostPriceByWarehouseColumn.COST_PRICE].IsTypeCompatibleWith<double>())
            {
                newSetErrors.Add("La lista de precios de coste debe contener valores numéricos para el Precio de Coste");
            }

            // Problems go to the caller's list; the result is true only when none were found.
            errors.AddRange(newSetErrors);
            return newSetErrors.Count == 0;
        }
    }
}
