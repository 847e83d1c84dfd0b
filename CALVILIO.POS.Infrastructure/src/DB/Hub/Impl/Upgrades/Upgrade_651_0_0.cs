/*
 * Renames the Pos table's business day column, matched without regard to case, to exactly
 * BusinessDay. Data sets without Pos, or without such a column, are unchanged.
 */
using System;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;
using global::System.Data;

public class Upgrade_651_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        this.FixCasingInBusinessDayOfPosTable(data);
    }

    private void FixCasingInBusinessDayOfPosTable(DataSet data)
    {
        if (data.Tables.Contains("Pos"))
        {
            // SingleOrDefault throws InvalidOperationException if more than one column matches
            // once case is ignored.
            var column = data.Tables["Pos"].Columns.OfType<DataColumn>().SingleOrDefault(x => string.Equals(x.ColumnName, "BusinessDay", StringComparison.InvariantCultureIgnoreCase));

            if (column != null)
            {
                column.ColumnName = "BusinessDay";
            }
        }
    }
}
