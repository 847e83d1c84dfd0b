/*
 * Exports every colour from the repository as its name and its value converted to an HTML colour
 * string. It returns nothing when the size and colour module is disabled.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Security;
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

[NotInLite]
public class ColorsExporter : ITableExporter
{
    private readonly IColorRepository repository;

    public ColorsExporter(IColorRepository repository)
    {
        this.repository = repository;
    }

    public Maybe<DataTable> GetTableToExport(ServerSettings settings)
    {
        if (!settings.EnableSizeAndColorModule)
            return Maybe<DataTable>.Empty;
        
        var table = CreateTable();
        foreach (var color in repository.FindAll())
        {
            // The order of this list must match the columns created in CreateTable, Nombre then
            // Valor, because Rows.Add assigns values by position.
            var values = new List<object>
            {
                color.Name,
                color.Value.ToHtmlColor()
            };
            table.Rows.Add(values.ToArray());
        }
        return table;
    }

    private static DataTable CreateTable()
    {
        var table = new DataTable("Colores");
        table.Columns.Add("Nombre", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Valor", typeof(string)).AllowDBNull = false;
        return table;
    }
}
