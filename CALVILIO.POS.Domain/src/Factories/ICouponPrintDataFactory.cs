namespace CALVILIO.POS.Domain.Factories
{
    using System.Collections.Generic;

    using CALVILIO.POS.Domain.Coupons;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Printing.Data;
    using CALVILIO.POS.Domain.Restaurant;

    /// <summary>
    /// Abstract factory that generates coupon print data from <see cref="Ticket"/>.
    /// </summary>
    public interface ICouponPrintDataFactory
    {
        /// <summary>
        /// Creates the coupon print data for the specified pos.
        /// </summary>
        /// <param name="pos">The POS.</param>
        /// <param name="line">The line used to get the coupon for.</param>
        /// <returns>The print data for the coupon.</returns>
        IEnumerable<CouponPrintData> CreateFor(Pos pos, TicketLine line);
    }
}
