/*
 * Holds the context of one kitchen command: order id, user, date, sale center, location, table
 * companions, repeat flag, sales order info, printer and template. It exposes template settings
 * through read-only properties. Every template-derived property resolves through Template on each
 * read, which prefers the printer's own template over the one passed in. All values are fixed at
 * construction.
 */
using System;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class KitchenCommandOrigin
    {
        private readonly KitchenPrintTemplate template;
        private readonly KitchenPrinter printer;
        private readonly string userName;
        private readonly DateTime date;
        private readonly string location;
        private readonly string orderId;
        private readonly Nullable<int> tableCompanions;
        private readonly bool isRepeatedOrder;
        private readonly int saleCenterId;
        private readonly SalesOrderInfo salesOrder;

        public KitchenCommandOrigin(string orderId, string userName, DateTime date, int saleCenterId, string location,
            KitchenPrintTemplate template, KitchenPrinter printer, Nullable<int> tableCompanions,
            bool isRepeatedOrder, SalesOrderInfo salesOrder)
        {
            this.userName = userName;
            this.tableCompanions = tableCompanions;
            this.template = template;
            this.printer = printer;
            this.date = date;
            this.location = location;
            this.orderId = orderId;
            this.isRepeatedOrder = isRepeatedOrder;
            this.saleCenterId = saleCenterId;
            this.salesOrder = salesOrder;
        }

        public string UserName => userName;

        public DateTime Date => date;

        public string Location => location;

        public string OrderId => orderId;

        public Nullable<int> TableCompanions => tableCompanions;

        /// <summary>
        /// True whenever a count was supplied, including zero.
        /// </summary>
        public bool HasTableCompanions => tableCompanions.HasValue;

        /// <summary>
        /// Requires a non-null printer. If both the printer's template and the passed template are
        /// null, every template-derived property below throws.
        /// </summary>
        public KitchenPrintTemplate Template => printer.KitchenPrintTemplate ?? template;

        public bool ShowOrderId => Template.ShowOrderId;

        public bool ShowPLUCodes => Template.ShowPLUCodes;

        public bool SortProductsByFamily => Template.SortProductsByFamily;

        /// <summary>
        /// CoursesBuilder reads this together with SortProductsByFamily and ShowPLUCodes through
        /// its origin constructor.
        /// </summary>
        public KitchenTemplateLineMode LineMode => Template.LineMode;

        public KitchenTemplateSplitPreparationMode SplitPreparationMode => Template.SplitMode;

        public string LanguageCode => Template.LanguageCode;

        public KitchenTemplateWidth TemplateWidth => Template.Width;

        public KitchenPrinter KitchenPrinter => printer;

        public bool IsRepeatedOrder => isRepeatedOrder;

        public int SaleCenterId => saleCenterId;

        public SalesOrderInfo SalesOrderInfo => salesOrder;
    }
}
