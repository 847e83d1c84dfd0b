/*
 * Prints CouponPrintData to a named printer or builds a PrintPreview object for it.
 */
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Services;

public interface ICouponPrintingService
{
    void PrintCoupon(CouponPrintData data, string printerName);

    PrintPreview GetPrintPreview(CouponPrintData data);
}
