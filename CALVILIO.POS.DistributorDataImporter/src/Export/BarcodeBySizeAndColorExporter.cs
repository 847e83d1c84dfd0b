/*
 * Builds the barcode-by-size-and-colour export table, with one row per barcode of each non-deleted
 * product sold by size and colour. It returns nothing when the size and colour module is disabled
 * in the server settings.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.Stack.Persistence;
using System.Data;
using System.Drawing;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

[NotInLite]
public class BarcodeBySizeAndColorExporter : ITableExporter
{
    public Maybe<DataTable> GetTableToExport(ServerSettings settings)
    {
        if (!settings.EnableSizeAndColorModule)
            return Maybe<DataTable>.Empty;
        
        var table = CreateTable();
        // The query runs on the current unit of work session, and a product whose deletion date is
        // set is left out.
        var soldBySizeAndColor = UnitOfWork.CurrentSession.Query<Product>().Where(x => x.IsSoldBySizeAndColor && x.DeletionDate == null).ToList();
        foreach (var product in soldBySizeAndColor)
            foreach (var pb in product.GetSizingAndColorBarcodes())
                table.Rows.Add(product.Name, pb.Size.Name, pb.Color.Name, pb.Value);
        return table;
    }

    private DataTable CreateTable()
    {
        var table = new DataTable("CódigoTallaColor");
        table.Columns.Add("Producto", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Talla", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Color", typeof(string)).AllowDBNull = false;
        table.Columns.Add("Código Barras", typeof(string)).AllowDBNull = false;
        return table;
    }
}
