/*
 * Adds a not-null EnableOffers column to the Ticket table when that table exists, passing true as
 * its value.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_860_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            AddApplyOffersToTicket(data);
        }

        private void AddApplyOffersToTicket(DataSet data)
        {
            if (data.Tables.Contains("Ticket"))
            {
                data.AddNotNullColumn("Ticket", "EnableOffers", true);
            }
        }
    }
}
