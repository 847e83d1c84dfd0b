/*
 * Handles an "AuditEvent_Registered" message by inserting every row of its AuditEvent table. No
 * existence check is made, so a row is never updated, only inserted.
 */
using System.Data;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class AuditEventRegisteredProcessor : UploadMessageProcessor
{
    public AuditEventRegisteredProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
    {
    }

    public override bool CanProcess(string type)
    {
        return type == "AuditEvent_Registered";
    }

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        var table = data.Tables["AuditEvent"]!;
        // Built once and reused for every row of the table.
        var operations = new SqlOperations(table, false);

        table.GetRows().Each(row => operations.Insert(dbWriter, row));
    }
}
