/*
 * Adds a nullable integer SeatNumber column to DisplayPreparationItem when that table is present,
 * the same column Upgrade_710_0_0 adds to TicketLine.
 */
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_720_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddSeatNumberToDisplayPreparationItem(data);
        }

        private void AddSeatNumberToDisplayPreparationItem(DataSet data)
        {
            if (data.Tables.Contains("DisplayPreparationItem"))
            {
                data.AddNullColumn<int>("DisplayPreparationItem", "SeatNumber");
            }
        }
    }
}
