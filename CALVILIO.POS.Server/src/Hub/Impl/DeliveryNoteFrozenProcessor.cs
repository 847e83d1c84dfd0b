/*
 * Stamps a delivery note as frozen. For a "DeliveryNote_Frozen" upload it runs one parameterised
 * update that sets FrozenDate on the DeliveryNote row matched by Serie and Number. The values come
 * from the single uploaded row, which is handed to the writer together with the command.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using Microsoft.Data.SqlClient;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryNoteFrozenProcessor : UploadMessageProcessor
    {
        public DeliveryNoteFrozenProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
        {
        }

        public override bool CanProcess(string type)
        {
            return type == "DeliveryNote_Frozen";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, System.Data.DataSet data)
        {
            var table = data.Tables["DeliveryNote"];
            // Exactly one delivery note row is required, and anything else fails here before
            // Rows[0] is read.
            Check.Ensure(table.GetRows().Count() == 1);

            using (var command = new SqlCommand())
            {
                command.CommandText = "update DeliveryNote set FrozenDate = @FrozenDate where Serie = @Serie and Number = @Number";
                // Only parameter types and sizes are declared here, and no parameter value is
                // assigned in this method.
                command.Parameters.Add(new SqlParameter("@FrozenDate", System.Data.SqlDbType.DateTime));
                command.Parameters.Add(new SqlParameter("@Serie", System.Data.SqlDbType.NVarChar, 10));
                command.Parameters.Add(new SqlParameter("@Number", System.Data.SqlDbType.Int));

                dbWriter.ExecuteNonQuery(command, table.Rows[0]);
            }
        }
    }
}
