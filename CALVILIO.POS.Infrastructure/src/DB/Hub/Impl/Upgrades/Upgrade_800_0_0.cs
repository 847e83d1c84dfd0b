/*
 * Renames TicketLineRemovedIngredient's ProductName to SaleFormatName and fills a new SaleFormatId
 * on each row with the Id of that product's SaleFormat flagged IsBase = 1, read through
 * UnitOfWork.CurrentSession.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_800_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddSaleFormatToRemovedIngredient(data);
        }

        private void AddSaleFormatToRemovedIngredient(DataSet data)
        {
            if (data.Tables.Contains("TicketLineRemovedIngredient"))
            {
                data.RenameColumn("TicketLineRemovedIngredient", "ProductName", "SaleFormatName");
                data.AddNotNullColumn("TicketLineRemovedIngredient", "SaleFormatId", 0);
                // One query runs for each row, keyed on that row's ProductId, so the cost grows
                // with the number of removed ingredients.
                data.Tables["TicketLineRemovedIngredient"].GetRows().Each(x => x["SaleFormatId"] = UnitOfWork.CurrentSession.CreateSQLQuery($"select Id from SaleFormat where ProductId = {x.GetInt("ProductId")} and IsBase = 1").UniqueResult<int>());
            }
        }
    }
}
