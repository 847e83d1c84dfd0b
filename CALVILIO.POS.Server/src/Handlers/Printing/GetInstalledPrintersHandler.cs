/*
 * Returns the printer list obtained from the printer manager unchanged, in a
 * GetInstalledPrintersResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Server.Handlers.Common;
using System.Drawing.Printing;


namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetInstalledPrintersHandler : AutoCommitMessageHandler<GetInstalledPrintersRequest>
    {
        private readonly IPrinterManager printerManager;

        public GetInstalledPrintersHandler(IPrinterManager printerManager)
        {
            this.printerManager = printerManager;
        }

        protected override AbstractMessage Process(GetInstalledPrintersRequest request)
        {
            // The handler applies no filtering or sorting. The client sees exactly the collection
            // that the printer manager reports.
            var installedPrinters = printerManager.GetInstalledPrinters();
            return new GetInstalledPrintersResponse
            {
                Printers = installedPrinters
            };
        }
    }
}
