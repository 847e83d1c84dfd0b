namespace CALVILIO.POS.Domain.Factories
{
    using Documents;
    using Ordering;
    using Restaurant;
    using Printing;

    /// <summary>
    /// Abstract factory for <see cref="PrintJob"/>'s.
    /// </summary>
    public interface IPrintJobFactory
    {
        /// <summary>
        /// Creates the print job.
        /// </summary>
        /// <param name="pos">The POS where the Ticket was closed.</param>
        /// <param name="cancellation">The cancellation.</param>
        /// <returns>PrintJob representing the cancellation.</returns>
        PrintJob CreatePrintJob(Pos pos, Cancellation cancellation);
        
        /// <summary>
        /// Creates the print job.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="ticket">The ticket.</param>
        /// <returns>PrintJob representing the ticket.</returns>
        PrintJob CreatePrintJob(Pos pos, Ticket ticket);

        /// <summary>
        /// Creates the print job.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="invoice">The invoice.</param>
        /// <param name="isPaymentChanged">Does invoice have any payment changed.</param>
        /// <returns>PrintJob representing the invoice.</returns>
        PrintJob CreatePrintJob(Pos pos, Invoice invoice, bool isPaymentChanged);
        
        /// <summary>
        /// Creates the print job.
        /// </summary>
        /// <param name="pos">The POS where the Ticket was closed.</param>
        /// <param name="deliveryNote">The delivery note.</param>
        /// <returns>
        /// PrintJob representing the deliveryNote.
        /// </returns>
        PrintJob CreatePrintJob(Pos pos, DeliveryNote deliveryNote);

        /// <summary>
        /// Creates the print job.
        /// </summary>
        /// <param name="pos">The POS where the Ticket was closed.</param>
        /// <param name="salesOrder">The sales order.</param>
        /// <returns>
        /// PrintJob representing the salesOrder.
        /// </returns>
        PrintJob CreatePrintJob(Pos pos, SalesOrder salesOrder);

        /// <summary>
        /// Creates the print job for a gift.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="invoice">Invoice which has gift lines.</param>
        /// <returns>PrintJob representing the invoice.</returns>
        PrintJob CreatePrintGiftJob(Pos pos, Invoice invoice);

        /// <summary>
        /// Creates the print job.
        /// </summary>
        /// <param name="printerName">The printer to use. If it is null, default printer will be used.</param>
        /// <param name="template">The reprint template.</param>
        /// <param name="invoice">The invoice.</param>
        /// <returns>PrintJob representing the invoice.</returns>
        PrintJob CreatePrintJob(string printerName, PrintTemplate template, Invoice invoice);
    }
}
