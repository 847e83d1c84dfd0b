/*
 * Drops the Pos column ShowTicketPreviewBeforePrin from a hub DataSet, and does nothing unless
 * both the Pos table and that column are present.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_774_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveInvalidColumnFromPos(data);
        }

        private void RemoveInvalidColumnFromPos(DataSet data)
        {
            // The column must exist as well as the table before removal.
            if (!data.Tables.Contains("Pos") 
                || !data.ExistsColumn("Pos", "ShowTicketPreviewBeforePrin"))
            {
                return;
            }

            data.RemoveColumn("Pos", "ShowTicketPreviewBeforePrin");
        }
    }
}
