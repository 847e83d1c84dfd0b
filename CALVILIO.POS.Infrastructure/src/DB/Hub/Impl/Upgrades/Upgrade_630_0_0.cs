/*
 * Upgrades a message's data set by adding a RequireIdentificationCard flag, false by default, to
 * Customer and by turning the TicketBAIData send fields into status fields; the two steps touch
 * different tables and do not depend on each other.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;

using CALVILIO.POS.Common;

public class Upgrade_630_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        this.AddRequireIdentificationCardToCustomer(data);
        this.RemoveStatusFromTicketBAIData(data);
    }

    private void AddRequireIdentificationCardToCustomer(DataSet data)
    {
        if (data.Tables.Contains("Customer"))
        {
            data.AddNotNullColumn("Customer", "RequireIdentificationCard", false);
        }
    }

    /// <summary>
    /// The send fields become status fields, and every existing row starts as Pending regardless of
    /// its former HasBeenSent value.
    /// </summary>
    private void RemoveStatusFromTicketBAIData(DataSet data)
    {
        if (data.Tables.Contains("TicketBAIData"))
        {
            // SendError and LastSendDate are the names the 520 upgrade gives this table, so the
            // step expects data already brought to that version.
            data.RenameColumn("TicketBAIData", "SendError", "StatusDetails");
            data.RenameColumn("TicketBAIData", "LastSendDate", "LastStatusChange");
            data.AddNotNullColumn("TicketBAIData", "Status", TicketBAIDataSubmissionStatus.Pending);
            data.RemoveColumn("TicketBAIData", "HasBeenSent");
        }
    }
}
