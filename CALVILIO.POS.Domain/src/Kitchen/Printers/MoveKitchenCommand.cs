/*
 * Prints queued notices only on printers with PrintMovements set, and it never forces requested
 * courses onto the output.
 */
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class MoveKitchenCommand : MessageKitchenCommand<MoveKitchenCommand>
    {
        public MoveKitchenCommand(KitchenCommandOrigin origin) : base(origin)
        {
        }

        protected override bool MustPrintCourses => false;

        protected override bool ShouldUsePrinter(KitchenPrinter printer)
        {
            return printer.PrintMovements;
        }
    }
}
