/*
 * For certain messages, clears the related document id on every invoice or delivery note row and
 * adds an empty serie and a zero number column beside it. InvoiceCustomer_Updated changes Invoice,
 * the three listed delivery note message types change DeliveryNote, and any other message type is
 * left unchanged.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using global::System.Linq;
using CALVILIO.POS.Infrastructure.Extensions;

public class Upgrade_550_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        this.RemoveInvalidRelatedDocumentsIds(messageType, data);
    }

    private void RemoveInvalidRelatedDocumentsIds(string messageType, DataSet data)
    {
        if (messageType == "InvoiceCustomer_Updated")
        {
            this.RemoveInvalidRelatedInvoiceId(data);
        }

        // IsIn matches the message type against each of the three names.
        if (messageType.IsIn("DeliveryNote_Created", "DeliveryNoteCustomer_Changed", "DeliveryNoteCustomer_Updated"))
        {
            this.RemoveInvalidRelatedDeliveryNoteId(data);
        }
    }

    private void RemoveInvalidRelatedDeliveryNoteId(DataSet data)
    {
        // There is no table check here; the message type is taken to mean the DeliveryNote table
        // and its RelatedDeliveryNoteId column exist.
        data.GetRows("DeliveryNote").ToList().ForEach(row => row["RelatedDeliveryNoteId"] = global::System.DBNull.Value);
        data.AddNotNullColumn("DeliveryNote", "RelatedDeliveryNoteSerie", string.Empty);
        data.AddNotNullColumn("DeliveryNote", "RelatedDeliveryNoteNumber", 0);
    }

    private void RemoveInvalidRelatedInvoiceId(DataSet data)
    {
        // The same precondition holds here for Invoice and RelatedInvoiceId.
        data.GetRows("Invoice").ToList().ForEach(row => row["RelatedInvoiceId"] = global::System.DBNull.Value);
        data.AddNotNullColumn("Invoice", "RelatedInvoiceSerie", string.Empty);
        data.AddNotNullColumn("Invoice", "RelatedInvoiceNumber", 0);
    }
}
