/*
 * Pairs the cost-price column and row validators with a table pattern, creating one row validator
 * per loader, and wraps each DataRow in a CostPriceByWarehouseRow.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.CostPriceByWarehouse
{
    public class CostPriceByWarehouseLoader : TableLoader<CostPriceByWarehouseRow>
    {
        public CostPriceByWarehouseLoader()
            : base(new CostPriceByWarehouseColumnsValidator(), new CostPriceByWarehouseRowValidator())
        {
        }

        #region Overrides of TableLoader<CostPriceByWarehouseRow>

        protected override string TableRegexPattern
        {
            // Matches text containing either the English or the Spanish table name.
            get { return "(Cost Prices|Precios de Coste)"; }
        }

        protected override CostPriceByWarehouseRow CreateRow(DataRow row)
        {
            return new CostPriceByWarehouseRow(row);
        }

        #endregion
    }
}
