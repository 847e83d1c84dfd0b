/*
 * Turns a ticket line into coupons. The line's product and its add-ins are filtered to the sale
 * formats that create coupons, and each match yields one coupon per unit of quantity, each tied to
 * the line's global id.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.Factories.Impl
{
	public class CouponFactory : ICouponFactory
	{
		private readonly ICouponSettingsRepository couponSettingsRepository;

		public CouponFactory(ICouponSettingsRepository couponSettingsRepository)
		{
			this.couponSettingsRepository = couponSettingsRepository;
		}

		public IEnumerable<Coupon> CreateFor(TicketLine line)
		{
			// Zero or negative quantities produce no coupons, and the repository is never queried.
			if (line.Quantity <= 0)
			{
				return Enumerable.Empty<Coupon>();
			}

			int[] couponSaleFormatIds = couponSettingsRepository.GetAllCreatedBySaleFormatIds();

			// The outer sequence is lazy, so the settings lookup for each qualifying item runs
			// only when the result is enumerated.
			return line.Addins.Concat(line.Product.AsList())
				.Where(p => couponSaleFormatIds.Contains(p.SaleFormatId))
				.SelectMany(product =>
				{
					CouponSettings couponSettings = couponSettingsRepository.GetByCreatedSaleFormatId(product.SaleFormatId);
					// The int cast drops any fractional part of the quantity. For a quantity of 3
					// where the product and one add-in both qualify, this gives 6 coupons.
					return Enumerable.Range(0, (int)line.Quantity)
						.Select(x => Coupon.CreateFor(couponSettings, line.GlobalId)).ToArray();
				});
		}
	}
}
