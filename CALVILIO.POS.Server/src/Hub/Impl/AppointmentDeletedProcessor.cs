/*
 * Handles an "Appointment_Deleted" message by deleting the local Appointment whose GlobalId
 * matches the first row of the message's Appointment table; any later rows are not read.
 */
using System.Data;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;

namespace CALVILIO.POS.Server.Hub.Impl;

public class AppointmentDeletedProcessor : UploadMessageProcessor
{
    public AppointmentDeletedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
    { }

    public override bool CanProcess(string type)
    {
        return type == "Appointment_Deleted";
    }

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        var globalId = data.Tables["Appointment"]!.Rows[0]["GlobalId"];

        // Quotes in the GlobalId are doubled so they stay inside the literal.
        var statement = @"delete from Appointment where GlobalId = '{0}'".F(Convert.ToString(globalId)?.Replace("'", "''"));
        dbWriter.ExecuteNonQuery(statement);
    }
}
