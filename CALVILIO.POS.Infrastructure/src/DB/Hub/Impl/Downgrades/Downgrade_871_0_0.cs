/*
 * Removes the AutomaticLotNeverExpire column from the Product table of a DataSet when that table
 * is present; otherwise the data set is left unchanged.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_871_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveAutomaticLotNeverExpire(data);
        }

        private void RemoveAutomaticLotNeverExpire(DataSet data)
        {
            if (data.Tables.Contains("Product"))
            {
                data.RemoveColumn("Product", "AutomaticLotNeverExpire");
            }
        }
    }
}
