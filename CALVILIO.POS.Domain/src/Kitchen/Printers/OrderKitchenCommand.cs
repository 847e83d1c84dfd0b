/*
 * Handles order preparations. It accepts only printers with PrintOrders set, prints through the
 * service's PrintOrder and previews with GetOrderPreview. It reports itself as not a cancellation.
 * The course list goes to the PreparationKitchenCommand base class, and this class supplies the
 * hooks that base declares.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class OrderKitchenCommand : PreparationKitchenCommand<OrderKitchenCommand>
    {
        public OrderKitchenCommand(KitchenCommandOrigin origin, IList<Course> courses) : base(origin, courses)
        {
        }

        protected override bool ShouldUsePrinter(KitchenPrinter p)
        {
            return p.PrintOrders;
        }

        protected override void PrintPreparation(IKitchenPrintingService service,
            PrinterPreparation preparation, string systemPrinter)
        {
            // The system printer name is passed through unchanged, and the service decides where
            // to send the output.
            service.PrintOrder(preparation, systemPrinter);
        }

        protected override PrintPreview GetPreview(IKitchenPrintingService service,
            PrinterPreparation preparation)
        {
            return service.GetOrderPreview(preparation);
        }

        protected override bool IsCancellation => false;
    }
}
