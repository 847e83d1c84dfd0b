using System.Linq;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    [Collection(DatabaseCollection.Name)]
    public class ExporterTests
    {
        /// <summary>The hub's data set, read with "select *", names the columns as the mappings declare them (the importer's update of Serie looks for LastNumber).</summary>
        [Fact]
        public void The_exported_data_set_names_the_columns_as_declared()
        {
            var serie = Persist.InUnitOfWork(() => new DBExporter(null).Add("Serie").Add("Serie s", "select s.* from Serie s").ExportToDataSet());

            Assert.All(serie.Tables.Cast<System.Data.DataTable>(), x => Assert.Contains("LastNumber", x.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)));
        }
    }
}
