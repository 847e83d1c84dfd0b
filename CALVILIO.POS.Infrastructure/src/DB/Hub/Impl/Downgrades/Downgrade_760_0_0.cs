/*
 * Removes customer special prices and refund-voucher payment methods, and turns off automatic
 * session closing for every Pos whose Type is not "0". Each step checks its table and edits the
 * DataSet in place.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_760_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveCustomerSpecialPrice(data);
            RemoveRefundVoucherMethod(data);
            SetEnableAutoCloseSessionFalseInTabletAndSmartPhone(data);
        }

        private void RemoveRefundVoucherMethod(DataSet data)
        {
            if (data.Tables.Contains(nameof(PaymentMethod)))
            {
                // Refund-voucher rows are removed before their flag column is dropped, because the
                // filter reads IsRefundVoucher. ToArray avoids changing the collection while
                // iterating.
                data.Tables[nameof(PaymentMethod)].GetRows()
                    .Where(x => x.GetBool(nameof(PaymentMethod.IsRefundVoucher)))
                    .ToArray()
                    .Each(r => { data.Tables[nameof(PaymentMethod)].Rows.Remove(r); });

                data.RemoveColumn(nameof(PaymentMethod), nameof(PaymentMethod.IsRefundVoucher));
                data.RemoveColumn(nameof(PaymentMethod), nameof(PaymentMethod.IsValidForRefund));
            }
        }

        private void SetEnableAutoCloseSessionFalseInTabletAndSmartPhone(DataSet data)
        {
            if (data.Tables.Contains(nameof(Pos)))
            {
                data.GetRows(nameof(Pos))
                    .Where(x => !string.Equals(x.GetString(nameof(Pos.Type)), "0"))
                    .Each(x =>
                    {
                        x[nameof(Pos.EnableAutoCloseSession)] = false;
                    });
            }
        }

        private void RemoveCustomerSpecialPrice(DataSet data)
        {
            if (data.Tables.Contains(nameof(CustomerSpecialPrice)))
            {
                data.RemoveTable(nameof(CustomerSpecialPrice));
            }
        }
    }
}
