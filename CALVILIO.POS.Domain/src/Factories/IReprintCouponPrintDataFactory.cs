/*
 * Rebuilds coupon print data for reprinting from an invoice, a delivery note or a sales order,
 * returning an array for each document.
 */
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Factories
{
    public interface IReprintCouponPrintDataFactory
	{
        CouponPrintData[] CreateCouponsToReprintFrom(Invoice invoice);
        CouponPrintData[] CreateCouponsToReprintFrom(DeliveryNote note);
        CouponPrintData[] CreateCouponsToReprintFrom(SalesOrder order);
    }
}
