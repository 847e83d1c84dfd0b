/*
 * Builds the free-text message for one kitchen printer and exposes header and layout values for
 * rendering. The constructor keeps items whose preparation type the printer includes, counting
 * main and additional types. It groups them by type, orders the groups by type name and converts
 * each item's courses with PrinterPreparation.BuildPreparationItems. Create returns the message
 * only when some group's type is one of the printer's main types. Items that match only additional
 * types are therefore printed alongside others but never cause a print alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class KitchenMessage
    {
        private readonly KitchenCommandOrigin origin;
        private readonly IEnumerable<TypeMessage> types;
        private readonly KitchenPrinter printer;
        private readonly bool mustPrintCourses;

        private KitchenMessage(KitchenCommandOrigin origin, KitchenPrinter printer,
            IEnumerable<MessageItem> messages, bool mustPrintCourses)
        {
            this.origin = origin;
            this.printer = printer;
            this.mustPrintCourses = mustPrintCourses;
            // ToArray runs the grouping once, so Types and IsEmpty do not repeat the query or
            // rebuild preparation items.
            types = messages.Where(x => printer.ShouldInclude(x.PreparationType)).GroupBy(x => x.PreparationType)
                .OrderBy(group => group.Key.Name)
                .Select(x => new TypeMessage(x.Key, x.Select(m
                    => new MessagePreparationItem(m.PreparationType, m.Text,
                        PrinterPreparation.BuildPreparationItems(printer, m.Courses))))).ToArray();
        }

        public static IEnumerable<KitchenMessage> Create(KitchenCommandOrigin origin,
            KitchenPrinter printer, IEnumerable<MessageItem> messages, bool mustPrintCourses)
        {
            var kitchenMessage = new KitchenMessage(origin, printer, messages, mustPrintCourses);

            // Example: a printer with main type A and additional type B gets nothing for items of
            // type B alone. Items of types A and B together yield one message with both groups.
            return !kitchenMessage.types.Any(type => printer.IsTriggeredBy(type.Type))
                ? Enumerable.Empty<KitchenMessage>()
                : kitchenMessage.AsArray();
        }

        public bool IsCancellation => false;

        /// <summary>
        /// Type headings are shown only when the printer has more than one main preparation type.
        /// Additional types are not counted.
        /// </summary>
        public bool ShowTypeNames => printer.PreparationTypes.Count() > 1;

        /// <summary>
        /// Courses are shown when the printer asks for them or when the command forces it.
        /// </summary>
        public bool ShowRequestedCourses => printer.PrintRequestedCourses || mustPrintCourses;

        public bool IsRepeatedOrder => origin.IsRepeatedOrder;

        public string Description => printer.Name;

        public string UserName => origin.UserName;

        public DateTime Date => origin.Date;

        public string Location => origin.Location;

        public bool ShowOrderId => origin.ShowOrderId;

        public string OrderId => origin.OrderId;

        public Nullable<int> TableCompanions => origin.TableCompanions;

        public bool HasTableCompanions => origin.HasTableCompanions;

        public KitchenTemplateWidth TemplateWidth => origin.TemplateWidth;

        /// <summary>
        /// Margins are counts of line feeds: a TopMargin of 4 gives four '\n' characters. A
        /// negative value makes the string constructor throw.
        /// </summary>
        public string TopMargin => new string('\n', origin.Template.TopMargin);

        public string BottomMargin => new string('\n', origin.Template.BottomMargin);

        public bool UseLargeFont => origin.Template.FontSize == KitchenTemplateFontSize.Large;

        public string LanguageCode => origin.LanguageCode;

        public IEnumerable<TypeMessage> Types => types;

        public bool IsEmpty => !types.Any();

        public string SystemPrinter => printer.SystemPrinter;
    }
}
