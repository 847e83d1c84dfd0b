/*
 * Lists the sale format ids that have coupons created by them, and finds the settings for one such
 * id.
 */
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICouponSettingsRepository : IRepository<CouponSettings>
	{
        int[] GetAllCreatedBySaleFormatIds();
        CouponSettings GetByCreatedSaleFormatId(int saleFormatId);
    }
}
