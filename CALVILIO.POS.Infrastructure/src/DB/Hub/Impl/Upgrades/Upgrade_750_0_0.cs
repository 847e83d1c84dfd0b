/*
 * Adds a nullable integer RefundSource column to Invoice when that table is in the set, and leaves
 * other sets unchanged.
 */
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_750_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddRefundSourceToInvoice(data);
        }

        private void AddRefundSourceToInvoice(DataSet data)
        {
            if (data.Tables.Contains("Invoice"))
            {
                data.AddNullColumn<int>("Invoice", "RefundSource");
            }
        }
    }
}
