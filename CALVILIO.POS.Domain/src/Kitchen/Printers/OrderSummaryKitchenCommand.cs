/*
 * Kitchen command that prints an order summary. It accepts any printer itself, so only the base
 * class's sale-center check decides whether the origin's printer gets a ticket, and its
 * preparations are never marked as cancellations.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class OrderSummaryKitchenCommand : PreparationKitchenCommand<OrderSummaryKitchenCommand>
    {
        public OrderSummaryKitchenCommand( KitchenCommandOrigin origin, IList<Course> courses )
            : base( origin, courses )
        {
        }

        protected override bool ShouldUsePrinter( KitchenPrinter p )
        {
            return true;
        }

        /// <summary>
        /// Printing and previews both go to the service's summary methods.
        /// </summary>
        protected override void PrintPreparation( IKitchenPrintingService service, PrinterPreparation preparation, string systemPrinter )
        {
            service.PrintSummary( preparation, systemPrinter );
        }

        protected override PrintPreview GetPreview( IKitchenPrintingService service, PrinterPreparation preparation )
        {
            return service.GetSummaryPreview( preparation );
        }

        protected override bool IsCancellation { get { return false; } }
    }
}
