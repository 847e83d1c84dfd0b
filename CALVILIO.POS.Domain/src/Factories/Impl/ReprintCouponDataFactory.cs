/*
 * Builds CouponPrintData to reprint the coupons tied to the lines of an invoice, a delivery note
 * or a sales order. Each overload flattens its document into ticket lines and asks GetCoupons for
 * each line's coupons. CreateCouponData then turns each coupon into print data, tagged with the
 * document's POS and serial number. The three injected repositories are only read.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Factories.Impl
{
    public class ReprintCouponDataFactory : IReprintCouponPrintDataFactory
    {
        private readonly IUserRepository userRepository;
        private readonly ICompanyRepository companyRepository;
        private readonly ICouponRepository couponRepository;

        public ReprintCouponDataFactory(IUserRepository userRepository,
            ICompanyRepository companyRepository, ICouponRepository couponRepository)
        {
            this.userRepository = userRepository;
            this.companyRepository = companyRepository;
            this.couponRepository = couponRepository;
        }

        public CouponPrintData[] CreateCouponsToReprintFrom(Invoice invoice)
        {
            // Invoice items each expose their own Lines, so the lines of all items are flattened
            // first. An invoice whose items have no lines gives an empty array.
            return invoice.Items
                .SelectMany(x => x.Lines)
                .Select(line => new {line, Coupons = this.GetCoupons(line)})
                .SelectMany(x => x.Coupons.Select(coupon =>
                    this.CreateCouponData(coupon, x.line, invoice.Pos, invoice.SerialNumber)))
                .ToArray();
        }

        public CouponPrintData[] CreateCouponsToReprintFrom(DeliveryNote note)
        {
            return note.Lines
                .Select(line => new {line, Coupons = this.GetCoupons(line)})
                .SelectMany(x => x.Coupons.Select(coupon =>
                    this.CreateCouponData(coupon, x.line, note.Pos, note.SerialNumber)))
                .ToArray();
        }

        public CouponPrintData[] CreateCouponsToReprintFrom(SalesOrder order)
        {
            return order.Ticket.Lines
                .Select(line => new { line,
                    Coupons = this.GetCoupons(line)})
                .SelectMany(x => x.Coupons.Select(coupon => 
                    this.CreateCouponData(coupon, x.line, order.Pos, order.SerialNumber)))
                .ToArray();
        }

        private CouponPrintData CreateCouponData(Coupon coupon, TicketLine line, PosBase pos, SerialNumber serialNumber)
        {
            // The printed user is the one recorded on the line, not the caller. Company data is
            // fetched again for every coupon.
            User user = this.userRepository.FindById(line.UserId);
            
            return new CouponPrintData(this.companyRepository.Get(), user, pos, serialNumber.ToString(), coupon);
        }

        private IEnumerable<Coupon> GetCoupons(TicketLine line)
        {
            // A line that consumed a coupon reprints only that coupon. Any other line reprints all
            // coupons it created, looked up by its GlobalId.
            if (!string.IsNullOrEmpty(line.ConsumedCouponCode))
            {
                return this.couponRepository.FindByCode(line.ConsumedCouponCode).AsList();
            }

            return this.couponRepository.GetAllCreatedByLineId(line.GlobalId);
        }
    }
}
