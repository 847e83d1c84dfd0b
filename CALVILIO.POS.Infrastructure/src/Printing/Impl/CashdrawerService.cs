using CALVILIO.POS.Domain.Infrastructure;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Opens the drawer wired to a receipt printer by sending the printer the ESC/POS drawer kick.
    /// A terminal with no drawer printer opens nothing.
    /// </summary>
    public class CashdrawerService : ICashdrawerService
    {
        // ESC p 0 t1 t2: a pulse on drawer connector pin 2, 25 x 2 ms on and 250 x 2 ms off.
        private static readonly byte[] DRAWER_KICK = { 0x1B, 0x70, 0x00, 0x19, 0xFA };

        private readonly IPrinter printer;

        public CashdrawerService(IPrinter printer)
        {
            this.printer = printer;
        }

        public void Open(string printerName)
        {
            if (string.IsNullOrEmpty(printerName))
            {
                return;
            }

            printer.Print(printerName, DRAWER_KICK);
        }
    }
}
