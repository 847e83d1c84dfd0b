/*
 * Removes the InternalSupplier and InternalCustomer tables, the product internal-order columns and
 * the Pos initial amount columns from a DataSet, skipping any table that is absent.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_860_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveInternalSupplier(data);

            RemoveInternalCustomer(data);

            RemoveInternalOrderConfigurationFromProduct(data);

            RemoveDefaultInitialAmountFromPos(data);
        }

        private void RemoveDefaultInitialAmountFromPos(DataSet data)
        {
            if (data.Tables.Contains("Pos"))
            {
                // Both columns are removed under the single Pos table check, without the
                // per-column existence test some other downgrade steps use.
                data.RemoveColumn("Pos", "DefaultInitialAmount");
                data.RemoveColumn("Pos", "NextInitialAmount");
            }
        }

        private void RemoveInternalOrderConfigurationFromProduct(DataSet data)
        {
            if (data.Tables.Contains("Product"))
            {
                // As with Pos, IsEnabledForInternalOrders and CanBePurchased are removed together
                // whenever Product exists.
                data.RemoveColumn("Product", "IsEnabledForInternalOrders");
                data.RemoveColumn("Product", "CanBePurchased");
            }
        }

        private void RemoveInternalCustomer(DataSet data)
        {
            if (data.Tables.Contains("InternalCustomer"))
            {
                data.RemoveTable("InternalCustomer");
            }
        }

        private void RemoveInternalSupplier(DataSet data)
        {
            if (data.Tables.Contains("InternalSupplier"))
            {
                data.RemoveTable("InternalSupplier");
            }
        }
    }
}
