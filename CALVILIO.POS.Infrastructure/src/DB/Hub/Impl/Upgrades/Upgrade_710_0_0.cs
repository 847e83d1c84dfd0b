/*
 * Adds a nullable integer SeatNumber column to TicketLine when that table is in the set, and
 * leaves sets without it as they are.
 */
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_710_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddSeatNumberToTicketLine(data);
        }

        private void AddSeatNumberToTicketLine(DataSet data)
        {
            if (data.Tables.Contains("TicketLine"))
            {
                data.AddNullColumn<int>("TicketLine", "SeatNumber");
            }
        }
    }
}
