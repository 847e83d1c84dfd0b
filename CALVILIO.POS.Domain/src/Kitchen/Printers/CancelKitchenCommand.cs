/*
 * Specialises the generic preparation kitchen command for cancellations. Printing and previews go
 * through the cancellation calls of the kitchen printing service. Only printers whose
 * PrintCancellations flag is set are used, and IsCancellation reports true to the base class.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class CancelKitchenCommand : PreparationKitchenCommand<CancelKitchenCommand>
    {
        public CancelKitchenCommand(KitchenCommandOrigin origin, IList<Course> courses) : base(origin, courses) 
        {
        }

        protected override void PrintPreparation(IKitchenPrintingService service, PrinterPreparation preparation, string systemPrinter)
        {
            service.PrintCancellation(preparation, systemPrinter);
        }

        protected override PrintPreview GetPreview(IKitchenPrintingService service, PrinterPreparation preparation)
        {
            return service.GetCancellationPreview(preparation);
        }

        /// <summary>
        /// Printers with PrintCancellations turned off are skipped for this command.
        /// </summary>
        protected override bool ShouldUsePrinter(KitchenPrinter printer)
        {
            return printer.PrintCancellations;
        }

        protected override bool IsCancellation { get { return true; } }
    }
}
