/*
 * Prints a RefundVoucher; the PosBase argument is nullable, so a POS need not be given.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services;

public interface IRefundVoucherPrintingService
{
    void Print(PosBase? pos, RefundVoucher refundVoucher);
}
