/*
 * Removes product lot and availability columns, the SaleFormat priority and the MyAgora workplace
 * settings and account tables from a DataSet, in the order ApplyTo lists, each step skipping an
 * absent table. Product is checked separately by two steps, each removing only its own columns.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_870_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveGenerateAutomaticLotFromProduct(data);

            RemoveResetAvailabilityQuantity(data);

            RemoveSaleFormatPriority(data);

            RemoveMyAgoraConfiguration(data);
        }

        private void RemoveMyAgoraConfiguration(DataSet data)
        {
            // The Workplace columns, the WorkplaceMyAgoraAccount table and the MyAgoraAccount
            // table each have their own guard, so any of them can be missing without stopping the
            // others.
            if (data.Tables.Contains("Workplace"))
            {
                data.RemoveColumn("Workplace", "MyAgoraEnabled");
                data.RemoveColumn("Workplace", "MyAgoraSendPosCloseOut");
                data.RemoveColumn("Workplace", "MyAgoraSendSystemCloseOut");
                data.RemoveColumn("Workplace", "MyAgoraSendTicketPreview");
            }

            if (data.Tables.Contains("WorkplaceMyAgoraAccount"))
            {
                data.RemoveTable("WorkplaceMyAgoraAccount");
            }

            if (data.Tables.Contains("MyAgoraAccount"))
            {
                data.RemoveTable("MyAgoraAccount");
            }
        }

        private void RemoveGenerateAutomaticLotFromProduct(DataSet data)
        {
            if (data.Tables.Contains("Product"))
            {
                // GenerateAutomaticLot and AutomaticLotExpirationInDays are removed as a pair
                // under one Product check.
                data.RemoveColumn("Product", "GenerateAutomaticLot");
                data.RemoveColumn("Product", "AutomaticLotExpirationInDays");
            }
        }

        private void RemoveResetAvailabilityQuantity(DataSet data)
        {
            if (data.Tables.Contains("Product"))
            {
                data.RemoveColumn("Product", "ResetAvailabilityQuantity");
            }
        }

        private void RemoveSaleFormatPriority(DataSet data)
        {
            if (data.Tables.Contains("SaleFormat"))
            {
                data.RemoveColumn("SaleFormat", "Priority");
            }
        }
    }
}
