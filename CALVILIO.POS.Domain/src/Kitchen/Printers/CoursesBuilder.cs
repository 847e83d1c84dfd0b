/*
 * Turns prepared ticket lines into Course entries for a kitchen print-out, following the
 * template's line mode, family sorting and PLU-code settings. The PreparedLine overload reads the
 * ticket line, asks the supplied delegate for a menu tag and forwards to the detailed Add. That
 * Add skips products with the Null preparation type. In OnePerUnit mode it splits whole quantities
 * into one-unit courses, and in grouped modes it tries to merge into an existing course. Display
 * names come from printDetails, looked up by sale format, size and colour, with the sold product's
 * own names as fallback. IgnorePreparationOrder only affects courses created after it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class CoursesBuilder
    {
        /// <summary>
        /// Courses accumulate in the order they are added, and merges change an existing entry
        /// instead of appending.
        /// </summary>
        private readonly List<Course> courses;
        private readonly bool sortProductsByFamily;
        private readonly bool showPluCodes;
        private readonly KitchenTemplateLineMode lineMode;
        private readonly IEnumerable<SaleFormatPrintDetail> printDetails;
        private readonly Func<TicketLine, string> getMenuTag;
        /// <summary>
        /// This is the only mutable field. CreateCourse reads it, so it applies per course at
        /// creation time.
        /// </summary>
        private bool ignorePreparationOrder;

        public CoursesBuilder(KitchenTemplateLineMode lineMode, bool sortProductsByFamily, bool showPluCodes,
            IEnumerable<SaleFormatPrintDetail> printDetails, Func<TicketLine, string> getMenuTag)
        {
            this.lineMode = lineMode;
            this.sortProductsByFamily = sortProductsByFamily;
            this.showPluCodes = showPluCodes;
            this.printDetails = printDetails;
            this.getMenuTag = getMenuTag;
            courses = new List<Course>();
            ignorePreparationOrder = false;
        }

        /// <summary>
        /// Line mode, family sorting and PLU display come from the origin's effective template,
        /// which is the printer's own template when set.
        /// </summary>
        public CoursesBuilder(KitchenCommandOrigin origin, IEnumerable<SaleFormatPrintDetail> printDetails,
            Func<TicketLine, string> getMenuTag) :
            this(origin.LineMode, origin.SortProductsByFamily, origin.ShowPLUCodes, printDetails, getMenuTag)
        {
        }

        /// <summary>
        /// Returns the same builder so calls can chain, for example new
        /// CoursesBuilder(...).IgnorePreparationOrder().Add(line).
        /// </summary>
        public CoursesBuilder IgnorePreparationOrder()
        {
            ignorePreparationOrder = true;
            return this;
        }

        public CoursesBuilder Add(PreparedLine line)
        {
            var ticketLine = line.GetLine();
            // A tag "X" becomes "(X) ", with a trailing space, so it can sit directly before the
            // product name. A null or empty tag is passed on unchanged.
            var menuTag = getMenuTag.Invoke(ticketLine);
            return Add(line.Product, line.Addins.ToArray(), line.Notes, line.AffectedQuantity, line.PreparationOrder,
                string.IsNullOrEmpty(menuTag) ? menuTag : $"({menuTag}) ",
                ticketLine.CancelReason, ticketLine.RemovedIngredients, ticketLine.SeatNumber);
        }

        public CoursesBuilder Add(SoldProduct product, IEnumerable<SoldProduct> addins, string notes, decimal quantity,
            PreparationOrder order, string menuTag, string cancellationReason, RemovedIngredient[] removedIngredients,
            int? seatNumber)
        {
            // Products with the Null preparation type produce no course at all, and the builder is
            // returned as is.
            if (Equals(product.PreparationType, PreparationType.Null))
            {
                return this;
            }

            // With OnePerUnit and quantity 3, this adds three courses of quantity 1. A quantity of
            // 2.5 is not whole, so it goes to the else branch and becomes one course of 2.5.
            if (SplitLine(quantity))
            {
                courses.AddRange(Enumerable.Range(0, (int) quantity)
                    .Select(_ => CreateCourse(product, addins, notes, 1, order, menuTag, cancellationReason,
                        removedIngredients, seatNumber)));
            }
            else
            {
                var newCourse = CreateCourse(product, addins, notes, quantity, order, menuTag, cancellationReason,
                    removedIngredients, seatNumber);
                // Any stops at the first course whose TryJoinWith accepts, so a new course is
                // merged into at most one existing course. It is added as a separate entry only
                // when none accepts or grouping is off.
                if (ShouldGroupCourses() && courses.Any(course => course.TryJoinWith(newCourse)))
                {
                    return this;
                }

                courses.Add(newCourse);
            }

            return this;
        }

        private bool ShouldGroupCourses()
        {
            // Both grouped modes merge courses. GroupedNotes also passes true as the seventh
            // argument when CreateCourse builds each Course.
            return lineMode == KitchenTemplateLineMode.Grouped ||
                   lineMode == KitchenTemplateLineMode.GroupedNotes;
        }

        private bool SplitLine(decimal quantity)
        {
            // The cast truncates, so quantity equals it only for whole numbers. A decimal beyond
            // the int range makes the cast throw OverflowException.
            return lineMode == KitchenTemplateLineMode.OnePerUnit && quantity == (int) quantity;
        }

        private Course CreateCourse(SoldProduct product, IEnumerable<SoldProduct> addins, string notes, decimal quantity,
            PreparationOrder order, string menuTag, string cancellationReason, RemovedIngredient[] removedIngredients,
            int? seatNumber)
        {
            // Addins get an empty menu tag, so only the main product carries it. The order becomes
            // PreparationOrder.Null when ignorePreparationOrder is set. Removed ingredients are
            // mapped with names from FormatRemovedIngredient.
            return new Course(FormatFamilyName(product), new CoursePreparedProduct(product.SaleFormatId,
                FormatProductName(product, menuTag), product.Size.Id, FormatSizeName(product), product.Color.Id,
                FormatColorName(product), product.PreparationType), addins.Select(x => new CoursePreparedProduct(
                x.SaleFormatId, FormatProductName(x, ""), x.Size.Id, FormatSizeName(x), x.Color.Id,
                FormatColorName(x), x.PreparationType)).ToArray(), notes, quantity,
                ignorePreparationOrder ? PreparationOrder.Null : order, lineMode == KitchenTemplateLineMode.GroupedNotes, cancellationReason,
                (from ingredient in removedIngredients select new CourseRemovedIngredient(ingredient.ProductId, ingredient.ProductId,
                    FormatRemovedIngredient(ingredient))).ToArray(), seatNumber);
        }

        private string FormatFamilyName(SoldProduct soldProduct)
        {
            // With family sorting off, every course gets an empty family name.
            if (!sortProductsByFamily)
            {
                return "";
            }

            // A missing print detail gives an empty family name instead of failing.
            return printDetails.GetById(soldProduct.SaleFormatId, soldProduct.Size.Id, soldProduct.Color.Id)
                .Convert(x => x.FamilyName).GetValueOr("");
        }

        private string FormatProductName(SoldProduct soldProduct, string menuTag)
        {
            var saleFormatPrintDetail =
                printDetails.GetById(soldProduct.SaleFormatId, soldProduct.Size.Id, soldProduct.Color.Id);
            var pluCode = saleFormatPrintDetail.Convert(x => x.PriceLookUpCode).GetValueOr("");
            // The detail's preparation text replaces the product's sale format name when a detail
            // exists.
            var pluName = saleFormatPrintDetail.Convert(x => x.PreparationText).GetValueOr(soldProduct.SaleFormatName);
            if (!showPluCodes)
            {
                return menuTag + pluName;
            }

            // Example: PLU "101", tag "(X) " and name "Soup" give "101 - (X) Soup". An empty PLU
            // gives "(X) Soup".
            return (string.IsNullOrEmpty(pluCode) ? "" : pluCode + " - ") + menuTag +
                   pluName;
        }

        private string FormatSizeName(SoldProduct soldProduct)
        {
            return printDetails.GetById(soldProduct.SaleFormatId, soldProduct.Size.Id, soldProduct.Color.Id).Convert(x => x.SizeName)
                .GetValueOr(soldProduct.Size.Name);
        }

        private string FormatColorName(SoldProduct soldProduct)
        {
            return printDetails.GetById(soldProduct.SaleFormatId, soldProduct.Size.Id, soldProduct.Color.Id).Convert(x => x.ColorName)
                .GetValueOr(soldProduct.Color.Name);
        }

        private string FormatRemovedIngredient(RemovedIngredient removedIngredient)
        {
            // Removed ingredients are looked up by sale format id with size and colour ids of 0,
            // falling back to the ingredient's sale format name.
            return printDetails.GetById(removedIngredient.SaleFormatId, 0, 0).Convert(x => x.PreparationText)
                .GetValueOr(removedIngredient.SaleFormatName);
        }

        /// <summary>
        /// Returns the builder's own list rather than a copy, so courses added afterwards also
        /// appear in it.
        /// </summary>
        public IList<Course> GetCourses()
        {
            return courses;
        }
    }
}
