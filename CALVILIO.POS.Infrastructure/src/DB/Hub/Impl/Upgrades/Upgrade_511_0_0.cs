/*
 * Adds StockUnitId to stock change lines, plus nullable LotId and LotNumber columns to
 * StockChangeLine, TicketLine and TicketLineAddin where present. Each line's stock unit comes from
 * loading its product through the current unit-of-work session, so a session must be open when
 * this upgrade runs.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.Stack.Persistence;

public class Upgrade_511_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddStockChangeUnitToStockChangeLine(data);
        AddLot(data, "StockChangeLine");
        AddLot(data, "TicketLine");
        AddLot(data, "TicketLineAddin");
    }

    private void AddLot(DataSet data, string table)
    {
        if (data.Tables.Contains(table))
        {
            data.AddNullColumn<int>(table, "LotId");
            data.AddNullColumn<string>(table, "LotNumber");
        }
    }

    private void AddStockChangeUnitToStockChangeLine(DataSet data)
    {
        if (data.Tables.Contains("StockChangeLine"))
        {
            // Rows start at 0, and the loop below overwrites each with the id of its product's
            // stock unit.
            data.AddNotNullColumn("StockChangeLine", "StockUnitId", 0);
            data.Tables["StockChangeLine"].GetRows().Each(row => 
            {
                var productId = row.GetInt("ProductId");
                var product = UnitOfWork.CurrentSession.Get<Product>(productId);
                row["StockUnitId"] = product.StockUnit.Id;
            });
        }
    }
}
