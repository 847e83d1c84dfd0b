/*
 * Replaces each DocumentPayment row's PosId with the MasterId of that POS, read from the Pos table
 * through UnitOfWork.CurrentSession.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_740_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddMasterPosIdToDocumentPayment(data);
        }

        private void AddMasterPosIdToDocumentPayment(DataSet data)
        {
            if (data.Tables.Contains("DocumentPayment"))
            {
                data.Tables["DocumentPayment"].GetRows().Each(row => row["PosId"] = this.GetMasterPosId(row.GetInt("PosId")));
            }
        }

        private int GetMasterPosId(int posId)
        {
            // coalesce keeps the given id when MasterId is null: PosId 7 with MasterId 2 becomes
            // 2, while PosId 7 with no MasterId stays 7.
            var query = UnitOfWork.CurrentSession.CreateSQLQuery($"select coalesce(MasterId, {posId}) from Pos where Id = {posId}");

            return query.UniqueResult<int>();
        }
    }
}
