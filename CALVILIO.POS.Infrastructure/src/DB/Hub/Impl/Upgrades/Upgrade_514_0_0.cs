/*
 * Adds three configuration columns, each only when its table exists: a false ScheduledPreparation
 * flag to SalesOrder and to SalesOrderDraft, and AskForFriendlyName to Ticket.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;

public class Upgrade_514_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddAskForFriendlyNameToTicket(data);
        AddSalesOrderScheduleConfiguration(data);
        AddSalesOrderDraftScheduledConfiguration(data);
    }

    private void AddSalesOrderDraftScheduledConfiguration(DataSet data)
    {
        if (data.Tables.Contains("SalesOrderDraft"))
        {
            data.AddNotNullColumn("SalesOrderDraft", "ScheduledPreparation", false);
        }
    }

    private void AddSalesOrderScheduleConfiguration(DataSet data)
    {
        if (data.Tables.Contains("SalesOrder"))
        {
            data.AddNotNullColumn("SalesOrder", "ScheduledPreparation", false);
        }
    }

    private void AddAskForFriendlyNameToTicket(DataSet data)
    {
        if (data.Tables.Contains("Ticket"))
        {
            // The default here is the integer 0, not false as with the two ScheduledPreparation
            // flags.
            data.AddNotNullColumn("Ticket", "AskForFriendlyName", 0);
        }
    }
}
