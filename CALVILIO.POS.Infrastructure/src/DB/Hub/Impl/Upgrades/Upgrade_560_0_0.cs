/*
 * Adds a nullable integer MaxApplicationsPerBusinessDay column to CustomerOffer when present; data
 * sets without that table are unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

public class Upgrade_560_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        this.AddMaxApplicationsToCustomerOffer(data);
    }

    private void AddMaxApplicationsToCustomerOffer(DataSet data)
    {
        if (data.Tables.Contains("CustomerOffer"))
        {
            data.AddNullColumn<int>("CustomerOffer", "MaxApplicationsPerBusinessDay");
        }
    }
}
