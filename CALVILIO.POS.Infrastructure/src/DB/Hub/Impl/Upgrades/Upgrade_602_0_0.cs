/*
 * Renames the TrainingPayment column IsIncludedInBalance to IsCash when that table is present;
 * other data sets are unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;

public class Upgrade_602_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        this.RenamePaymentAccountEntryColumn(data);
    }

    private void RenamePaymentAccountEntryColumn(DataSet data)
    {
        if (data.Tables.Contains("TrainingPayment"))
        {
            data.RenameColumn("TrainingPayment", "IsIncludedInBalance", "IsCash");
        }
    }
}
