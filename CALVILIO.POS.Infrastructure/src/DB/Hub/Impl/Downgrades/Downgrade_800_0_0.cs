/*
 * Downgrades a hub DataSet by dropping the TargetSelection column from PackStrategy; when that
 * table is absent the DataSet is left unchanged.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_800_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveTargetSelectionFromPackStrategy(data);
        }

        private void RemoveTargetSelectionFromPackStrategy(DataSet data)
        {
            if (!data.Tables.Contains("PackStrategy"))
            {
                return;
            }

            data.RemoveColumn("PackStrategy", "TargetSelection");
        }
    }
}
