/*
 * Copies each sales order and delivery note customer address into new delivery address columns. It
 * also adds a decimal zero TipsPendingToExtract to Pos, a false IsTablePayment flag to
 * DocumentPayment, and a nullable boolean IncludePendingOperationsInPos to Pos. Each step first
 * checks that its table exists, so a message whose data lacks a table passes through that step
 * unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;
using CALVILIO.Common.Extensions;

public class Upgrade_494_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddCustomerAddressAsDeliveryAddressToDocuments(data);
        AddTipsPendingToExtract(data);
        AddIncludePendingOperationsInPos(data);
    }

    private void AddCustomerAddressAsDeliveryAddressToDocuments(DataSet data)
    {
        AddDeliveryAddress(data, "SalesOrder");
        AddDeliveryAddress(data, "DeliveryNote");
    }

    /// <summary>
    /// Runs only when the table has CustomerStreet, but the copy also reads CustomerCity,
    /// CustomerRegion and CustomerZipCode, so those columns must exist whenever CustomerStreet
    /// does.
    /// </summary>
    private void AddDeliveryAddress(DataSet data, string tableName)
    {
        if (data.Tables.Contains(tableName) && data.Tables[tableName].Columns.Contains("CustomerStreet"))
        {
            data.AddNotNullColumn(tableName, "DeliveryAddressStreet", string.Empty);
            data.AddNotNullColumn(tableName, "DeliveryAddressCity", string.Empty);
            data.AddNotNullColumn(tableName, "DeliveryAddressRegion", string.Empty);
            data.AddNotNullColumn(tableName, "DeliveryAddressZipCode", string.Empty);

            // The four columns are added first with empty-string defaults and then overwritten row
            // by row from the matching customer columns.
            data.Tables[tableName].GetRows().Each(r =>
            {
                r["DeliveryAddressStreet"] = r["CustomerStreet"];
                r["DeliveryAddressCity"] = r["CustomerCity"];
                r["DeliveryAddressRegion"] = r["CustomerRegion"];
                r["DeliveryAddressZipCode"] = r["CustomerZipCode"];
            });
        }
    }

    private void AddTipsPendingToExtract(DataSet data)
    {
        if (data.Tables.Contains("Pos"))
        {
            // The default is the decimal literal 0M, not the integer 0.
            data.AddNotNullColumn("Pos", "TipsPendingToExtract", 0M);
        }

        if (data.Tables.Contains("DocumentPayment"))
        {
            data.AddNotNullColumn("DocumentPayment", "IsTablePayment", false);
        }
    }

    private void AddIncludePendingOperationsInPos(DataSet data)
    {
        if (data.Tables.Contains("Pos"))
        {
            // Unlike the columns above, this one is added with no default value.
            data.AddNullColumn<bool>("Pos", "IncludePendingOperationsInPos");
        }
    }
}
