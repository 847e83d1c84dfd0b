/*
 * Builds the printable content of kitchen tickets for one printer and exposes what a template
 * needs to render them. Create splits the courses by the origin's split mode, each
 * PrinterPreparation turns its courses into the items the printer includes and groups them by
 * preparation order, and preparations whose courses trigger none of the printer's types are then
 * dropped. Most remaining members pass through origin, template and printer settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class PrinterPreparation
    {
        private readonly KitchenCommandOrigin origin;
        private readonly KitchenPrinter printer;
        private readonly IEnumerable<OrderPreparation> orders;
        private readonly bool isCancellation;

        /// <summary>
        /// Results are lazy, so every enumeration builds new preparation objects. With three
        /// courses in two preparation orders, ByDefault yields at most one preparation, ByOrder at
        /// most two and ByLines at most three, before filtering.
        /// </summary>
        public static IEnumerable<PrinterPreparation> Create( KitchenCommandOrigin origin, KitchenPrinter printer, IEnumerable<Course> courses, bool isCancellation )
        {
            switch (origin.SplitPreparationMode)
            {
                case KitchenTemplateSplitPreparationMode.ByDefault:
                    return FilterByRequiredPreparationType(
                        new PrinterPreparation( origin, printer, courses, isCancellation ).AsList(),
                        printer );

                // Each preparation order becomes its own ticket, lowest Priority value first.
                case KitchenTemplateSplitPreparationMode.ByOrder:
                    return
                        FilterByRequiredPreparationType(
                            courses
                                .GroupBy( x => x.PreparationOrder )
                                .OrderBy( x => x.Key.Priority )
                                .Select( x => new PrinterPreparation( origin, printer, x, isCancellation ) ),
                            printer );

                case KitchenTemplateSplitPreparationMode.ByLines:
                    return
                        FilterByRequiredPreparationType(
                            courses.Select( x => new PrinterPreparation( origin, printer, x.AsList(), isCancellation ) ),
                            printer );

                // Debug.Fail reports only in debug builds; in any build an unknown mode yields no
                // preparations.
                default:
                    Debug.Fail( $"Modo de preparacion '{origin.SplitPreparationMode}' no soportado" );
                    return Enumerable.Empty<PrinterPreparation>();
            }
        }

        private static IEnumerable<PrinterPreparation> FilterByRequiredPreparationType(
            IEnumerable<PrinterPreparation> printerPreparations,
            KitchenPrinter kitchenPrinter )
        {
            // A preparation with no items has no types and is always removed, as is one whose
            // types none trigger the printer.
            return printerPreparations.Where(
                p => p.GetAllPreparationTypes().Any( kitchenPrinter.IsTriggeredBy ) );
        }

        private IEnumerable<PreparationType> GetAllPreparationTypes()
        {
            // Collects the types reported by Course.GetAllPreparationTypes for the course behind
            // each item, not just the type the item was filed under.
            return Orders.SelectMany( x => x.Types )
                .SelectMany( x => x.Items )
                .SelectMany( x => x.Course.GetAllPreparationTypes() );
        }

        private PrinterPreparation(
            KitchenCommandOrigin origin,
            KitchenPrinter printer,
            IEnumerable<Course> courses,
            bool isCancellation )
        {
            this.origin = origin;
            this.printer = printer;
            this.isCancellation = isCancellation;
            // Grouping here and the check in OrderPreparation agree, since both compare orders by
            // equality; ToArray fixes the result so Orders and IsEmpty read the same set.
            this.orders =
                courses.SelectMany( course => BuildPreparationItems( printer, course ) )
                       .GroupBy( x => x.PreparationOrder )
                       .OrderBy( x => x.Key.Priority )
                       .Select( x => new OrderPreparation( x.Key, x ) )
                       .ToArray();
        }

        /// <summary>
        /// Example: a product whose type is excluded, with addins of types A, A and B on a printer
        /// that includes only B, yields one item of type B for that course; if nothing is included
        /// the course yields no items.
        /// </summary>
        private static IEnumerable<PrinterPreparationItem> BuildPreparationItems( KitchenPrinter printer, Course course )
        {
            // When the product's own type is included, the whole course becomes one item under
            // that type.
            if (printer.ShouldInclude( course.Product.PreparationType ))
            {
                return new PrinterPreparationItem(
                   course.Product.PreparationType,
                   course,
                   printer.ShouldRemark( course.Product.PreparationType ),
                   printer.PrintCancellationReason )
                   .AsArray();
            }

            //Product is not included, however any of its addins might.
            return course.Addins
                .GroupBy( x => x.PreparationType )
                .Where( group => printer.ShouldInclude( group.Key ) )
                .Select( group => new PrinterPreparationItem( group.Key, course, printer.ShouldRemark( group.Key ), printer.PrintCancellationReason ) );
        }

        /// <summary>
        /// Flattens the items of all courses in order, without grouping or filtering by trigger.
        /// </summary>
        public static IEnumerable<PrinterPreparationItem> BuildPreparationItems( KitchenPrinter printer, IEnumerable<Course> courses )
        {
            return courses.SelectMany( course => BuildPreparationItems( printer, course ) );
        }

        public bool ShowTypeNames
        {
            get
            {
                // Counts entries across both lists, so a duplicate counts twice; one configured
                // type hides type names, two or more show them.
                return printer.PreparationTypes.Concat( printer.AdditionalPreparationTypes ).Count() > 1;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return !orders.Any();
            }
        }

        public IEnumerable<OrderPreparation> Orders
        {
            get
            {
                return orders;
            }
        }

        public string Description
        {
            get
            {
                return printer.Name;
            }
        }

        public bool ShowOrderId
        {
            get
            {
                return origin.ShowOrderId;
            }
        }

        public bool IsRepeatedOrder
        {
            get
            {
                return origin.IsRepeatedOrder;
            }
        }

        public string OrderId
        {
            get
            {
                return origin.OrderId;
            }
        }

        public string LanguageCode
        {
            get
            {
                return origin.LanguageCode;
            }
        }

        public string Location
        {
            get
            {
                return origin.Location;
            }
        }

        public string UserName { get { return origin.UserName; } }

        public DateTime Date { get { return origin.Date; } }

        public int? TableCompanions { get { return origin.TableCompanions; } }

        public bool HasTableCompanions
        {
            get { return origin.HasTableCompanions; }
        }

        public KitchenTemplateWidth TemplateWidth
        {
            get
            {
                return origin.Template.Width;
            }
        }

        public string TopMargin
        {
            get
            {
                return GetLineEntries( origin.Template.TopMargin );
            }
        }

        public string BottomMargin
        {
            get
            {
                return GetLineEntries( origin.Template.BottomMargin );
            }
        }

        private static string GetLineEntries( int numberOfLines )
        {
            // One newline per margin line: 3 gives three newlines, 0 gives an empty string, and a
            // negative count throws.
            return new string( '\n', numberOfLines );
        }

        public bool IsCancellation
        {
            get
            {
                return isCancellation;
            }
        }

        public bool UseLargeFont { get { return origin.Template.FontSize == KitchenTemplateFontSize.Large; } }

        public SalesOrderInfo SalesOrderInfo
        {
            get
            {
                return origin.SalesOrderInfo;
            }
        }

        public bool ShowSalesOrderInfo
        {
            get
            {
                // Shown only when the sales order info has a serial number and the printer is set
                // to print it.
                return !origin.SalesOrderInfo.IsEmpty && printer.PrintSalesOrderInfo;
            }
        }

        public string SystemPrinter
        {
            get
            {
                return printer.SystemPrinter;
            }
        }
    }
}
