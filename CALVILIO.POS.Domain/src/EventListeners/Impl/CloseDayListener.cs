/*
 * Stores each close-out that DayClosedEvent's CloseOut hands to its Apply callback in the
 * close-out repository. It can then print that close-out's balance report preview on the printer
 * named in the POS's basic invoice options.
 */
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class CloseDayListener : IDomainEventListener<DayClosedEvent>
    {
        private readonly IAccountingReportPrintingService printingService;
        private readonly IPosCloseOutRepository repository;

        public CloseDayListener(IAccountingReportPrintingService printingService, IPosCloseOutRepository repository)
        {
            this.printingService = printingService;
            this.repository = repository;
        }

        public void Notify(DayClosedEvent args)
        {
            args.CloseOut.Apply(closeOut =>
                                    {
                                        repository.Add(closeOut);

                                        var pos = closeOut.Pos;

                                        // Printing needs the POS setting and a non-forced close.
                                        // Forced closes are still stored, and the Add call always
                                        // runs before any printing is attempted.
                                        if(pos.PrintTotalBalanceOnCloseDay && !args.IsForced)
                                        {
                                            printingService.PrintPreview(
                                                                         pos.BasicInvoiceOptions.PrinterName,
                                                                         closeOut.BalanceReportPreview);
                                        }
                                    });
        }
    }
}
