/*
 * When the set holds an Invoice table, adds an empty VerifactuData table of ten columns keyed on
 * Id, and leaves sets without Invoice unchanged.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_820_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.CreateVerifactuData(data);
        }

        private void CreateVerifactuData(DataSet data)
        {
            if (data.Tables.Contains("Invoice"))
            {
                // Added without checking for an existing VerifactuData table, so a set that
                // already holds one makes DataTableCollection.Add throw.
                data.Tables.Add(AddVerifactuData());
            }
        }

        private static DataTable AddVerifactuData()
        {
            var table = new DataTable("VerifactuData");

            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("XmlDetails", typeof(string));
            table.Columns.Add("Status", typeof(int));
            table.Columns.Add("Hash", typeof(string));
            table.Columns.Add("LastStatusChange", typeof(global::System.DateTime));
            table.Columns.Add("StatusDetails", typeof(string));
            table.Columns.Add("Csv", typeof(string));
            table.Columns.Add("WorkplaceId", typeof(int));
            table.Columns.Add("SifSettingsId", typeof(int));
            table.Columns.Add("QRUrl", typeof(string));

            // Id alone is the primary key, so two rows with the same Id cannot both be added.
            table.PrimaryKey = new[] { table.Columns[0] };

            return table;
        }
    }
}
