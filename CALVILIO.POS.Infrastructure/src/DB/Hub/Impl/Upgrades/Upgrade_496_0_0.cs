/*
 * Adds a nullable boolean UseDeliveryNoteData column to the Pos table when present; data sets
 * without Pos are unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;

public class Upgrade_496_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddUseDeliveryNoteDataToPos(data);
    }

    private void AddUseDeliveryNoteDataToPos(DataSet data)
    {
        if (data.Tables.Contains("Pos"))
        {
            data.AddNullColumn<bool>("Pos", "UseDeliveryNoteData");
        }
    }
}
