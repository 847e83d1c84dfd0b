/*
 * Drops the UseDeliveryPlatform, AssignOrderUrl and UnassignOrderUrl columns from User when that
 * table is in the DataSet.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_710_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            AddUseDeliveryPlatformToUser(data);
        }

        private void AddUseDeliveryPlatformToUser(DataSet data)
        {
            if (data.Tables.Contains(nameof(User)))
            {
                // All three columns are removed together under one table check, and no column is
                // added here.
                data.RemoveColumn(nameof(User), nameof(User.UseDeliveryPlatform));
                data.RemoveColumn(nameof(User), nameof(User.AssignOrderUrl));
                data.RemoveColumn(nameof(User), nameof(User.UnassignOrderUrl));
            }
        }
    }
}
