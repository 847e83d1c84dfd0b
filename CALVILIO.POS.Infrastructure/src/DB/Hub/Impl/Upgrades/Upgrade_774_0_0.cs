/*
 * Drops the column named ShowTicketPreviewBeforePrin from Pos, checking for both the table and the
 * column first so sets without them pass through unchanged.
 */
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_774_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.RemoveInvalidColumnFromPos(data);
        }

        private void RemoveInvalidColumnFromPos(DataSet data)
        {
            if (data.Tables.Contains("Pos") && data.ExistsColumn("Pos", "ShowTicketPreviewBeforePrin"))
            {
                data.RemoveColumn("Pos", "ShowTicketPreviewBeforePrin");
            }
        }
    }
}
