/*
 * Adds nullable columns to several tables, each only when its own table is in the set. Invoice
 * gets DocumentExternalInfoId along with a new DocumentExternalInfo table. Movement, TicketLine,
 * TicketLineAddin and DisplayPreparationItem get SizeId and ColorId. AuditEvent gets
 * ParentTicketGlobalId and Ticket gets BlockerPosId. No two steps touch the same column, so their
 * order in ApplyTo does not change the result.
 */
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_730_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddDocumentExternalInfoToInvoice(data);
            this.AddSizeAndColors(data);
            this.AddSourceTicketIdToAuditEvent(data);
            this.AddBlockerPosToTicket(data);
        }

        private void AddBlockerPosToTicket(DataSet data)
        {
            if (data.Tables.Contains("Ticket"))
            {
                data.AddNullColumn<int>("Ticket", "BlockerPosId");
            }
        }

        private void AddSourceTicketIdToAuditEvent(DataSet data)
        {
            if (data.Tables.Contains("AuditEvent"))
            {
                data.AddNullColumn<global::System.Guid>("AuditEvent", "ParentTicketGlobalId");
            }
        }

        private void AddDocumentExternalInfoToInvoice(DataSet data)
        {
            if (data.Tables.Contains("Invoice"))
            {
                data.AddNullColumn<int>("Invoice", "DocumentExternalInfoId");
                // The table is added without checking for an existing one, so a set that already
                // holds DocumentExternalInfo makes DataTableCollection.Add throw.
                data.Tables.Add(CreateDocumentExternalInfoTable());
            }
        }

        /// <summary>
        /// Public and static so that Upgrade_810_0_0 can build the same empty table, with Id as its
        /// single-column primary key.
        /// </summary>
        public static DataTable CreateDocumentExternalInfoTable()
        {
            var table = new DataTable("DocumentExternalInfo");

            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("AdditionalInfo", typeof(string));
            table.Columns.Add("PrintData", typeof(string));

            table.PrimaryKey = new[] { table.Columns[0] };

            return table;
        }

        private void AddSizeAndColors(DataSet data)
        {
            this.AddSizeAndColorToMovements(data);
            this.AddSizeAndColorToTicketLine(data);
            this.AddSizeAndColorToDisplayPreparationItem(data);
        }

        private void AddSizeAndColorToMovements(DataSet data)
        {
            if (data.Tables.Contains("Movement"))
            {
                data.AddNullColumn<int>("Movement", "SizeId");
                data.AddNullColumn<int>("Movement", "ColorId");
            }
        }

        private void AddSizeAndColorToTicketLine(DataSet data)
        {
            if (data.Tables.Contains("TicketLine"))
            {
                data.AddNullColumn<int>("TicketLine", "SizeId");
                data.AddNullColumn<int>("TicketLine", "ColorId");
            }

            // TicketLineAddin is checked on its own, so it gets the columns even when TicketLine
            // is absent from the set.
            if (data.Tables.Contains("TicketLineAddin"))
            {
                data.AddNullColumn<int>("TicketLineAddin", "SizeId");
                data.AddNullColumn<int>("TicketLineAddin", "ColorId");
            }
        }

        private void AddSizeAndColorToDisplayPreparationItem(DataSet data)
        {
            if (data.Tables.Contains("DisplayPreparationItem"))
            {
                data.AddNullColumn<int>("DisplayPreparationItem", "SizeId");
                data.AddNullColumn<int>("DisplayPreparationItem", "ColorId");
            }
        }
    }
}
