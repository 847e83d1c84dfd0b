namespace CALVILIO.POS.Domain.Services.Impl
{
    using CALVILIO.POS.Domain.Printing;
    using CALVILIO.POS.Domain.Restaurant;

    /// <summary>
    /// Abstract factory that generates <see cref="RefundVoucherPrintTemplate"/> from a <see cref="Ticket"/>.
    /// </summary>
    public interface IRefundVoucherTemplateFactory
    {
        /// <summary>
        /// Fills a <see cref="RefundVoucherPrintTemplate" />.
        /// </summary>
        /// <param name="pos">The POS.</param>
        /// <returns>The database printing template.</returns>
        RefundVoucherPrintTemplate Create(Pos pos);
    }
}
