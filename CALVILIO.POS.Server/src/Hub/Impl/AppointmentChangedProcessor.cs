/*
 * Upserts the rows of an "Appointment_Changed" message's Appointment table into the local
 * Appointment table. RewriteAppointmentId first swaps each row's Id for the local Id found by its
 * GlobalId, then makes Id the table's auto-increment primary key. Only after that does Process
 * build SqlOperations over the reshaped table and, for each row, call Update when Exists finds it
 * and Insert otherwise.
 */
using System.Data;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class AppointmentChangedProcessor : UploadMessageProcessor
{
    public AppointmentChangedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
    { }

    public override bool CanProcess(string type)
    {
        return type == "Appointment_Changed";
    }

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        var table = data.Tables["Appointment"]!;

        // Must run before SqlOperations is built, so the operations see the rewritten Id values
        // and the new key schema.
        RewriteAppointmentId(dbWriter, table);

        var operations = new SqlOperations(table, false);

        table.GetRows().Each(row =>
        {
            if (operations.Exists(dbWriter, row))
            {
                operations.Update(dbWriter, row);
            }
            else
            {
                operations.Insert(dbWriter, row);
            }
        });
    }

    private static void RewriteAppointmentId(IDBWriter writer, DataTable table)
    {
        // Cleared so the loop below can assign Id; writing to a read-only column throws.
        table.Columns["Id"]!.ReadOnly = false;

        // ExecuteScalar gives null or DBNull when no row matches, and Convert.ToInt32 turns that
        // into 0, so a new appointment gets Id 0 before the insert, which leaves the Id out.
        table.GetRows().Each(row => row["Id"] = GetAppointmentId(writer, row));

        UpdateTableSchema(table);
    }

    private static int GetAppointmentId(IDBWriter writer, DataRow row)
    {
        var globalId = row["GlobalId"];
        // Single quotes inside the GlobalId are doubled so the value stays within the SQL string
        // literal.
        var statement = @"select Id from Appointment where GlobalId = '{0}'".F(Convert.ToString(globalId)?.Replace("'", "''"));

        return Convert.ToInt32(writer.ExecuteScalar(statement));
    }

    private static void UpdateTableSchema(DataTable table)
    {
        table.PrimaryKey = table.Columns["Id"]!.AsArray();
        table.Columns["Id"]!.AutoIncrement = true;
    }
}
