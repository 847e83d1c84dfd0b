/*
 * Adds a nullable RelatedDeliveryNoteId to DeliveryNote and, for data with an Invoice table, a
 * nullable TicketBAIDataId plus a new empty TicketBAIData table keyed by Id. Each change runs only
 * when its table is present.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using System;
using global::System.Data;

using CALVILIO.POS.Infrastructure.Extensions;

public class Upgrade_520_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddTicketBAIDataToInvoice(data);
        AddRelatedDeliveryNoteToDeliveryNote(data);
    }

    private void AddRelatedDeliveryNoteToDeliveryNote(DataSet data)
    {
        if (data.Tables.Contains("DeliveryNote"))
        {
            data.AddNullColumn<int>("DeliveryNote", "RelatedDeliveryNoteId");
        }
    }

    private void AddTicketBAIDataToInvoice(DataSet data)
    {
        if (data.Tables.Contains("Invoice"))
        {
            data.AddNullColumn<int>("Invoice", "TicketBAIDataId");
            // The TicketBAIData table is created only alongside Invoice; DataTableCollection.Add
            // throws DuplicateNameException if a table with that name is already in the set.
            data.Tables.Add(this.CreateTicketBAIDataTable());
        }
    }

    private DataTable CreateTicketBAIDataTable()
    {
        DataTable table = new("TicketBAIData");
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("XmlDetails", typeof(string));
        table.Columns.Add("fiscalYear", typeof(int));
        table.Columns.Add("HasBeenSent", typeof(bool));
        table.Columns.Add(new DataColumn("LastSendDate", typeof(DateTime)) { AllowDBNull = true });
        table.Columns.Add("SendError", typeof(string));
        // Making Id the primary key means rows with a duplicate or null Id are rejected.
        table.PrimaryKey = new[] { table.Columns[0] };
        return table;
    }
}
