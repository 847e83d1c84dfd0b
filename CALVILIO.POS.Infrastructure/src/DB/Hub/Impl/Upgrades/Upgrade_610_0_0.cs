/*
 * Upgrades a message's data set to this version by adding two nullable ids to SalesOrder and a
 * not-null flag to Pos; each step checks for its own table, so the three calls do not depend on
 * one another.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;

public class Upgrade_610_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddDeliveryUserToSalesOrder(data);
        AddPreferredPaymentMethodToSalesOrder(data);
        AddIncludeDeliveryPersonsStatusToPos(data);
    }

    /// <summary>
    /// Each option checks for its own table; both new SalesOrder ids are nullable, so existing
    /// orders have none set.
    /// </summary>
    private void AddIncludeDeliveryPersonsStatusToPos(DataSet data)
    {
        if (data.Tables.Contains("Pos"))
        {
            // Unlike the SalesOrder ids this flag is not null, so existing Pos rows read false
            // rather than having no value.
            data.AddNotNullColumn("Pos", "IncludeDeliveryPersonsStatus", false);
        }
    }

    private void AddPreferredPaymentMethodToSalesOrder(DataSet data)
    {
        if (data.Tables.Contains("SalesOrder"))
        {
            data.AddNullColumn<int>("SalesOrder", "PreferredPaymentMethodId");
        }
    }

    private void AddDeliveryUserToSalesOrder(DataSet data)
    {
        if (data.Tables.Contains("SalesOrder"))
        {
            data.AddNullColumn<int>("SalesOrder", "DeliveryPersonId");
        }
    }
}
