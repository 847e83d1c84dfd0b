namespace CALVILIO.POS.Domain.Services
{
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Restaurant;

    /// <summary>
    /// Do operations with Zapper API.
    /// </summary>
    public interface IZapperService
    {
        /// <summary>
        /// Gets a QrCode.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="ticket">The ticket.</param>
        /// <returns>Qr code in base 64.</returns>
        string GetQrCode(Pos pos, Ticket ticket);

        /// <summary>
        /// Updates the payments.
        /// </summary>
        void UpdatePayments();
    }
}
