/*
 * Drives UpgradeService.Upgrade with a source version, an operation name and a DataSet. It checks
 * that only the steps newer than the given version are applied to the data.
 */
using System.Data;
using System.Linq;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    /// <summary>Data a workplace uploads to the hub, brought up from the workplace's version (UpgradeService).</summary>
    public class HubUpgradeTests
    {
        [Fact]
        public void Data_of_an_older_version_gets_the_newer_steps_and_data_of_that_version_does_not()
        {
            // A local factory gives each Upgrade call a fresh DataSet, so columns added by the
            // first call cannot leak into the second check.
            DataSet DeliveryNotes()
            {
                var data = new DataSet();
                var table = data.Tables.Add("DeliveryNote");
                table.Columns.Add("Id", typeof(int));
                table.Rows.Add(1);
                return data;
            }

            // From 8.4.0 the delivery note gains CustomerDocumentNumber, set to an empty string on
            // existing rows, plus a DeliveryNoteRelatedSalesOrders table.
            var upgraded = new UpgradeService().Upgrade("8.4.0", "UploadDocuments", DeliveryNotes());
            Assert.Equal("", upgraded.Tables["DeliveryNote"].Rows[0]["CustomerDocumentNumber"]);
            Assert.True(upgraded.Tables.Contains("DeliveryNoteRelatedSalesOrders"));

            // The same data at 8.5.0 stays without the column, which places that step after 8.4.0
            // and no later than 8.5.0.
            var current = new UpgradeService().Upgrade("8.5.0", "UploadDocuments", DeliveryNotes());
            Assert.False(current.Tables["DeliveryNote"].Columns.Contains("CustomerDocumentNumber"));
        }

        [Fact]
        public void Data_with_invoices_sales_orders_and_delivery_notes_gets_one_external_info_table()
        {
            var data = new DataSet();
            foreach (var name in new[] { "Invoice", "SalesOrder", "DeliveryNote" })
            {
                data.Tables.Add(name).Columns.Add("Id", typeof(int));
                data.Tables[name].Rows.Add(1);
            }

            // Invoice, SalesOrder and DeliveryNote each get a DocumentExternalInfoId link, yet the
            // result must hold exactly one DocumentExternalInfo table, so the steps share it
            // instead of each adding its own.
            var upgraded = new UpgradeService().Upgrade("7.2.0", "UploadDocuments", data);

            Assert.Equal(1, upgraded.Tables.Cast<DataTable>().Count(x => x.TableName == "DocumentExternalInfo"));
            Assert.True(upgraded.Tables["SalesOrder"].Columns.Contains("DocumentExternalInfoId"));
            Assert.True(upgraded.Tables["DeliveryNote"].Columns.Contains("DocumentExternalInfoId"));
        }
    }
}
