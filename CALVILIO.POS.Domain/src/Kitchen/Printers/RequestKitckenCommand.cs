/*
 * Kitchen request command sent only to printers with PrintRequests enabled, which includes course
 * lines only when the mode is SelectedCourses.
 */
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class RequestKitckenCommand : MessageKitchenCommand<RequestKitckenCommand>
    {
        /// <summary>
        /// Set once at construction; decides MustPrintCourses.
        /// </summary>
        private readonly RequestOrderedItemsMode mode;

        public RequestKitckenCommand( KitchenCommandOrigin origin, RequestOrderedItemsMode mode )
            : base( origin )
        {
            this.mode = mode;
        }

        protected override bool MustPrintCourses { get { return mode == RequestOrderedItemsMode.SelectedCourses; } }

        protected override bool ShouldUsePrinter( KitchenPrinter printer )
        {
            return printer.PrintRequests;
        }
    }
}
