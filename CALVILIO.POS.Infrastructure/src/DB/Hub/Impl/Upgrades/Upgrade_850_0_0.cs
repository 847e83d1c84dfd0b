/*
 * Adds a customer document number to delivery notes and sales orders, a ServedAcceptedAt time on
 * ticket lines, and an empty DeliveryNoteRelatedSalesOrders table. Each step runs only when its
 * tables are present and edits the DataSet in place.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_850_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            CreateCustomerDocumentNumber(data);
            CreateServedAcceptedAt(data);
            CreateDeliveryNoteRelatedSalesOrders(data);
        }

        private void CreateDeliveryNoteRelatedSalesOrders(DataSet data)
        {
            if (data.Tables.Contains(nameof(DeliveryNote)))
            {
                // The new table is created only when a DeliveryNote table exists, so DataSets
                // without delivery notes get no empty table.
                data.AddEmptyTable(nameof(DeliveryNoteRelatedSalesOrders));
            }            
        }

        private void CreateCustomerDocumentNumber(DataSet data)
        {
            if (data.Tables.Contains(nameof(DeliveryNote)))
            {
                // An empty string is passed as the value for the new not-null column on both
                // tables.
                data.AddNotNullColumn(nameof(DeliveryNote), nameof(DeliveryNote.CustomerDocumentNumber), string.Empty);
            }
            if (data.Tables.Contains(nameof(SalesOrder)))
            {
                data.AddNotNullColumn(nameof(SalesOrder), nameof(SalesOrder.CustomerDocumentNumber), string.Empty);
            }
        }

        private void CreateServedAcceptedAt(DataSet data)
        {
            if (data.Tables.Contains(nameof(TicketLine)))
            {
                data.AddNullColumn<DateTime>(nameof(TicketLine), nameof(TicketLine.ServedAcceptedAt));                

                data.GetRows(nameof(TicketLine)).ToList().ForEach(line =>
                {
                    var servedAt = line.GetNullableDate(nameof(TicketLine.ServedAt));
                    if (servedAt.HasValue)
                    {
                        // Lines with a ServedAt get it shifted by 30 minutes, e.g. 12:00 becomes
                        // 12:30. Lines without one keep whatever the new nullable column was
                        // created with.
                        line[nameof(TicketLine.ServedAcceptedAt)] = servedAt.Value.AddMinutes(30);
                    }                    
                });                
            }            
        }
    }
}
