/*
 * Applies hub updates of VerifactuData rows. Each incoming row updates the existing local row that
 * has the same Hash. The update sets the status, last status change, status details and Csv
 * through a parameterized SqlCommand run by the shared writer. The translation step in the base
 * class runs first.
 */
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Hub.Impl;

public class VerifactuDataUpdatedProcessor(IDBTranslator dbTranslator) : UploadMessageProcessor(dbTranslator)
{
    public override bool CanProcess(string type) => string.Equals("VerifactuData_Updated", type);

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        data.Tables["VerifactuData"]!.GetRows().Each(row =>
        {
            // Rows are matched only by Hash; an incoming row whose hash has no local match updates
            // nothing and raises no error.
            using var cmd = new SqlCommand(@"
UPDATE VerifactuData SET 
	Status = @status, 
	LastStatusChange = @lastStatusChange, 
	StatusDetails = @statusDetails,
	Csv = @csv
WHERE
	Hash = @hash");
            // Values are passed as parameters, so no quoting is needed, unlike the inlined queries
            // in the base class.
            cmd.Parameters.AddWithValue("@status", row["Status"]);
            cmd.Parameters.AddWithValue("@lastStatusChange", row["LastStatusChange"]);
            cmd.Parameters.AddWithValue("@statusDetails", row["StatusDetails"]);
            cmd.Parameters.AddWithValue("@csv", row["Csv"]);
            cmd.Parameters.AddWithValue("@hash", row["Hash"]);
            dbWriter.ExecuteNonQuery(cmd);
        });
    }
}
