/*
 * Adds a nullable integer LoyaltyInfoId column to the Ticket table when present; data sets without
 * a Ticket table pass through unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

public class Upgrade_502_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddLoyaltyInfoToTicket(data);
    }

    private static void AddLoyaltyInfoToTicket(DataSet data)
    {
        if (data.Tables.Contains("Ticket"))
        {
            data.AddNullColumn<int>("Ticket", "LoyaltyInfoId");
        }
    }
}
