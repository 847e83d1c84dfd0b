/*
 * Exports every system of measurement as one table with one row per unit. Each row holds the
 * system name, the unit name and the unit's conversion factor. Base units come first and leave the
 * factor empty. The table and column names are the same strings as the SystemOfMeasurementColumn
 * constants. If the repository yields nothing, the table is still returned, with its columns but
 * no rows.
 */
using System.Data;
using CALVILIO.POS.Common;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class SystemOfMeasurementExporter(ISystemOfMeasurementRepository repository) : ITableExporter
{
    public Maybe<System.Data.DataTable> GetTableToExport(ServerSettings settings)
    {
        var table = CreateTable();

        foreach (var measurement in repository.FindAll())
        {
            // Sorting descending on a bool puts true first, so a system's base unit is written
            // before its derived units. LINQ ordering is stable, so derived units keep the order
            // GetAllUnits gives them.
            foreach (var unit in measurement.GetAllUnits().OrderByDescending(x => x.IsBase))
            {
                // The values are added by position, so their order must match the columns created
                // in CreateTable.
                table.Rows.Add(new List<object>
                {
                    measurement.Name,
                    unit.Name,
                    unit.IsBase ? null : unit.UnitToBaseFactor,
                }.ToArray());
            }
        }

        return table;
    }

    private static System.Data.DataTable CreateTable()
    {
        var table = new System.Data.DataTable("Unidades de Medida");

        table.Columns.Add("Nombre", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Unidad", typeof(string)).AllowDBNull = false;
        // This is the only nullable column, because base-unit rows supply null for their factor.
        table.Columns.Add("Factor de Conversión", typeof(decimal)).AllowDBNull = true;

        return table;
    }
}
