/*
 * Stores coupons, finds one by code, lists the coupons created by a line, and reassigns a coupon
 * to another line.
 */
using CALVILIO.POS.Domain.Coupons;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICouponRepository : IRepository<Coupon>
    {
		Coupon FindByCode(string code);
		IEnumerable<Coupon> GetAllCreatedByLineId(Guid lineId);
        void Reasing(Coupon coupon, Guid newTargetLine);
    }
}
