/*
 * For Ticket_Frozen, DeliveryNoteCustomer_Changed and SalesOrderCustomer_Changed messages, adds an
 * empty TicketLineRemovedIngredient table to the set, and leaves other message types unchanged.
 */
using CALVILIO.Common.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_690_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            if (messageType.IsIn("Ticket_Frozen", "DeliveryNoteCustomer_Changed", "SalesOrderCustomer_Changed"))
            {
                this.AddTicketLineRemovedIngredient(data);
            }
        }

        private void AddTicketLineRemovedIngredient(DataSet data)
        {
            // DataTableCollection.Add throws if the set already holds a table with this name.
            data.Tables.Add(this.CreateTicketLineRemovedIngredientTable());
        }

        private DataTable CreateTicketLineRemovedIngredientTable()
        {
            var table = new DataTable("TicketLineRemovedIngredient");

            table.Columns.Add("TicketLineId", typeof(int));
            table.Columns.Add("ProductId", typeof(int));
            table.Columns.Add("ProductName", typeof(string));
            table.Columns.Add("GlobalId", typeof(string));

            // The key is TicketLineId, ProductId and ProductName together, so GlobalId is not part
            // of a row's identity.
            table.PrimaryKey = new[] { table.Columns[0], table.Columns[1], table.Columns[2] };

            return table;
        }
    }
}
