/*
 * Upgrades a message's data set by adding a not-null decimal MinTableCompanionAmount column to
 * Ticket; a data set without a Ticket table passes through this step unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

public class Upgrade_650_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        this.AddMinTableCompanionAmountToTicket(data);
    }

    /// <summary>
    /// Existing tickets get a zero minimum table companion amount.
    /// </summary>
    private void AddMinTableCompanionAmountToTicket(DataSet data)
    {
        if (data.Tables.Contains("Ticket"))
        {
            data.AddNotNullColumn("Ticket", "MinTableCompanionAmount", 0M);
        }
    }
}
