/*
 * Base class for commands that print free-text kitchen notices. Callers queue items with Notify,
 * then call Execute to print or GetPreviews to render. Both rebuild messages from scratch on each
 * call. The origin's printer must be valid for the origin's sale center and accepted by the
 * subclass's ShouldUsePrinter. KitchenMessage.Create then builds at most one message, and empty
 * messages are dropped. Subclasses decide which printer flag applies and whether requested courses
 * are always shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public abstract class MessageKitchenCommand<T> : IKitchenCommand where T : MessageKitchenCommand<T>
    {
        private readonly KitchenCommandOrigin origin;
        private readonly IList<MessageItem> items;

        protected MessageKitchenCommand(KitchenCommandOrigin origin)
        {
            this.origin = origin;
            items = new List<MessageItem>();
        }

        public string UserName => origin.UserName;

        public DateTime Date => origin.Date;

        public string Location => origin.Location;

        public string LanguageCode => origin.LanguageCode;

        public string OrderId => origin.OrderId;

        public bool ShowOrderId => origin.ShowOrderId;

        public IEnumerable<MessageItem> Items => items;

        public void Notify(PreparationType preparationType, string message, IEnumerable<Course> courses)
        {
            // Items without a preparation type are dropped silently, because KitchenMessage groups
            // items by type.
            if (preparationType is null)
            {
                return;
            }

            items.Add(new MessageItem(preparationType, message, courses));
        }

        public void Execute(IKitchenPrintingService service)
        {
            // Each message is sent to the system printer named by its printer.
            BuildMessages().Each(message => { service.PrintMessage(message, message.SystemPrinter); });
        }

        public PrintPreview[] GetPreviews(IKitchenPrintingService service)
        {
            return BuildMessages().Select(service.GetMessagePreview).ToArray();
        }

        private IEnumerable<KitchenMessage> BuildMessages()
        {
            var printer = origin.KitchenPrinter;
            // Returns no messages when the printer is unavailable for the sale center or excluded
            // by the subclass, so Execute prints nothing and GetPreviews returns an empty array.
            return KitchenPrinterIsAvailableForSaleCenter(printer) && ShouldUsePrinter(printer) ? KitchenMessage
                .Create(origin, printer, items, MustPrintCourses).Where(x => !x.IsEmpty) : Array.Empty<KitchenMessage>();
        }

        private bool KitchenPrinterIsAvailableForSaleCenter(KitchenPrinter p)
        {
            // Sale centers are matched by Id against the origin's sale center.
            return p.ValidForAllSaleCenters ||
                   p.ValidSaleCenters.Any(x => x.Id == origin.SaleCenterId);
        }

        protected abstract bool ShouldUsePrinter(KitchenPrinter printer);
        protected abstract bool MustPrintCourses { get; }
    }
}
