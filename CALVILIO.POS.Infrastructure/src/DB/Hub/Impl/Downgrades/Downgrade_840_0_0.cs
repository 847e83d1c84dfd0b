/*
 * Deletes every ProfilePermission row whose Permission value is 1520, leaving other rows and the
 * table itself in place.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_840_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveReferencedRefundPermission(data);
        }

        private void RemoveReferencedRefundPermission(DataSet data)
        {
            if (data.Tables.Contains("ProfilePermission"))
            {
                // ToArray snapshots the matching rows first, so they are removed without altering
                // the collection being enumerated.
                data.Tables["ProfilePermission"].Rows.Cast<DataRow>().Where(x => 1520 == x.GetInt("Permission")).ToArray().Each(x => data.Tables["ProfilePermission"].Rows.Remove(x));
            }
        }
    }
}
