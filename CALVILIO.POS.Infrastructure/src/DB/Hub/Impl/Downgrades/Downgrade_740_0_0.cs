/*
 * Drops the MasterId and SearchMode columns from the Pos table in two separate steps, each run
 * only when Pos is present in the DataSet.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_740_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveMasterFromPos(data);
            RemoveSearchModeFromPos(data);
        }

        private void RemoveMasterFromPos(DataSet data)
        {
            if (data.Tables.Contains(nameof(Pos)))
            {
                data.RemoveColumn(nameof(Pos), nameof(Pos.MasterId));
            }
        }

        private void RemoveSearchModeFromPos(DataSet data)
        {
            if (data.Tables.Contains(nameof(Pos)))
            {
                // SearchMode is the same Pos column that Downgrade_690_0_0 adds back as a nullable
                // int.
                data.RemoveColumn(nameof(Pos), nameof(Pos.SearchMode));
            }
        }
    }
}
