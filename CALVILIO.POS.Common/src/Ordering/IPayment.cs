/*
 * Read-only contract describing a single payment: its amounts, the method used, and flags that
 * govern change, overpayment, tips and vouchers.
 */
namespace CALVILIO.POS.Common.Ordering
{
    public interface IPayment
    {
        decimal Amount { get; }
        decimal TipAmount { get; }

        int MethodId { get; }
        string MethodName { get; }

        bool GiveChange { get; }
        bool AllowOverPaid { get; }
        bool IsCash { get; }

        bool RegisterTip { get; }

        bool IsRefundVoucher { get; }
    }
}
