namespace CALVILIO.POS.Domain.Services
{
    using CALVILIO.POS.Domain.Zapper;

    /// <summary>
    /// Service that knows how to print a Zapper operation according to its context.
    /// </summary>
    public interface IZapperOperationPrintingService
    {
        /// <summary>
        /// Prints a sale or refund confirmation for a <see cref="ZapperOperation"/>.
        /// </summary>
        /// <param name="operation">The Zapper operation.</param>
        /// <param name="payment">The payment.</param>
        /// <param name="printerName">Name of the printer, if default printer, must be null.</param>
        void PrintConfirmation(ZapperOperation operation, ZapperPayment payment, string printerName);
    }
}
