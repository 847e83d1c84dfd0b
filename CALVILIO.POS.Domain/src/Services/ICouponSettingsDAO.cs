namespace CALVILIO.POS.Domain.Services
{
    using System.Collections.Generic;
    using CALVILIO.POS.Domain.Restaurant;

    /// <summary>
    /// DAO for settings related to coupons.
    /// </summary>
    public interface ICouponSettingsDAO
    {
        /// <summary>
        /// Gets the coupon product ids.
        /// </summary>
        /// <returns>A list of ids of products that have coupon-sales associated.
        /// Always returns a non-null list (which is empty if there are no coupon products).</returns>
        IEnumerable<int> GetCouponProductIds();

        /// <summary>
        /// Sets all the products as coupon products
        /// </summary>
        /// <param name="productsIds">The list of ids of the coupon products.</param>
        void SetCouponProducts(IEnumerable<int> productsIds);
    }
}
