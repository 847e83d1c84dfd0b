/*
 * Replaces a working period sent from a workplace. Only the first WorkingPeriod row is used. Any
 * local row with the same GlobalId is deleted, and the incoming row is then inserted through
 * SqlOperations with the same writer.
 */
using System.Data;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Server.Hub.Impl;

public class WorkingPeriodChangedProcesor(IDBTranslator dbTranslator) : UploadMessageProcessor(dbTranslator)
{
    public override bool CanProcess(string type) => type == "WorkingPeriod_Changed";

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        // Only the first row is read; further rows in the table are ignored.
        var row = data.Tables["WorkingPeriod"]!.Rows[0]!;

        // Deleting before inserting makes the message act as an upsert by GlobalId.
        using var cmd = new SqlCommand("delete from WorkingPeriod where GlobalId = @globalId");
        cmd.Parameters.AddWithValue("@globalId", row["GlobalId"]);
        dbWriter.ExecuteNonQuery(cmd);
        new SqlOperations(row.Table, false).Insert(dbWriter, row);
    }
}
