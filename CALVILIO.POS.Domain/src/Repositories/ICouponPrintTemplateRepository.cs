using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Print templates of coupons.
    /// </summary>
    public interface ICouponPrintTemplateRepository : IRepository<CouponPrintTemplate>
    {
    }
}
