/*
 * Adds a nullable DocumentExternalInfoId to SalesOrder and DeliveryNote when they are present. It
 * also makes sure the set holds one DocumentExternalInfo table, built by
 * Upgrade_730_0_0.CreateDocumentExternalInfoTable. SalesOrder is handled first, so when both
 * tables are present it creates the shared table and the DeliveryNote step finds it already there.
 */
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_810_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddDocumentExternalInfoToSalesOrder(data);
            this.AddDocumentExternalInfoToDeliveryNote(data);
        }

        private void AddDocumentExternalInfoToDeliveryNote(DataSet data)
        {
            if (data.Tables.Contains("DeliveryNote"))
            {
                data.AddNullColumn<int>("DeliveryNote", "DocumentExternalInfoId");
                // Adding DocumentExternalInfo twice throws, so it is only added when not yet present.
                if (!data.Tables.Contains("DocumentExternalInfo"))
                {
                    data.Tables.Add(Upgrade_730_0_0.CreateDocumentExternalInfoTable());
                }
            }
        }

        private void AddDocumentExternalInfoToSalesOrder(DataSet data)
        {
            if (data.Tables.Contains("SalesOrder"))
            {
                data.AddNullColumn<int>("SalesOrder", "DocumentExternalInfoId");
                // Same guard as for DeliveryNote, and it also skips a DocumentExternalInfo table
                // that is already in the set.
                if (!data.Tables.Contains("DocumentExternalInfo"))
                {
                    data.Tables.Add(Upgrade_730_0_0.CreateDocumentExternalInfoTable());
                }
            }
        }
    }
}
