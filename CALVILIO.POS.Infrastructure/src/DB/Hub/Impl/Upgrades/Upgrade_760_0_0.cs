/*
 * Deletes DocumentPayment rows that have an InvoiceId and are flagged IsPrepayment, then drops the
 * IsTablePayment and IsPrepayment columns.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_760_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.RemovePrepaymentsFromInvoice(data);
        }

        private void RemovePrepaymentsFromInvoice(DataSet data)
        {
            if (data.Tables.Contains("DocumentPayment"))
            {
                // Matches are copied to an array before removal so the row collection does not
                // change while it is enumerated, and this step runs before IsPrepayment is dropped
                // because the filter reads it.
                data.Tables["DocumentPayment"].GetRows().Where(x => x.GetNullableInt("InvoiceId").HasValue && x.GetBool("IsPrepayment")).ToArray().Each(row => data.Tables["DocumentPayment"].Rows.Remove(row));
                data.RemoveColumn("DocumentPayment", "IsTablePayment");
                data.RemoveColumn("DocumentPayment", "IsPrepayment");
            }
        }
    }
}
