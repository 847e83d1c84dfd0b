/*
 * Prints a job of type T, a PrintJob subtype, or returns a PrintPreview for it.
 */
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Services
{
    public interface ITicketPrintEngine<T> where T : PrintJob
    {
        void Print(T job);

        PrintPreview GetPrintPreview(T job);
    }
}
