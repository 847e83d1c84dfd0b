/*
 * One printable line of a kitchen ticket: a course filed under a preparation type, with flags for
 * highlighting and for printing the cancellation reason. Product and addin names are formatted
 * from sale format, size and color, and Notes combines the course's note lines with the optional
 * cancellation reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class PrinterPreparationItem
    {
        private readonly PreparationType preparationType;
        private readonly Course course;
        private readonly bool remarkItem;
        private readonly bool showCancellationReason;


        public PrinterPreparationItem( PreparationType preparationType, Course course, bool remarkItem, bool showCancellationReason )
        {
            this.preparationType = preparationType;
            this.course = course;
            this.remarkItem = remarkItem;
            this.showCancellationReason = showCancellationReason;
        }

        public Course Course
        {
            get
            {
                return course;
            }
        }

        public bool RemarkItem
        {
            get
            {
                return remarkItem;
            }
        }

        public PreparationType PreparationType
        {
            get
            {
                return preparationType;
            }
        }

        public PreparationOrder PreparationOrder
        {
            get
            {
                return course.PreparationOrder;
            }
        }

        public string Family
        {
            get
            {
                return course.Family;
            }
        }

        public decimal Quantity
        {
            get
            {
                return course.Quantity;
            }
        }

        public string Product
        {
            get
            {
                return FormatSaleFormatName( course.Product );
            }
        }

        /// <summary>
        /// Size and color are added only when both are non-empty: format Shirt with size M and
        /// color Red gives "Shirt M/Red", and with an empty color just "Shirt".
        /// </summary>
        private string FormatSaleFormatName( CoursePreparedProduct product )
        {
            var saleFormatName = product.SaleFormatName;

            var size = product.SizeName;

            var color = product.ColorName;

            return string.IsNullOrEmpty( size ) || string.IsNullOrEmpty( color )
                       ? saleFormatName
                       : $"{saleFormatName} {size}/{color}";
        }

        /// <summary>
        /// Lists every addin of the course, even when the item was created for only one addin
        /// preparation type.
        /// </summary>
        public string[] Addins
        {
            get
            {
                return course.Addins.Select( FormatSaleFormatName ).ToArray();
            }
        }

        public bool HasNotes
        {
            // Rebuilds Notes on every read.
            get { return Notes.Length > 0; }
        }

        public string[] Notes
        {
            get
            {
                var result = new List<string>();
                // Splitting on both characters and dropping empty parts turns "a\r\nb" into "a"
                // and "b" with no blank entry between them.
                result.AddRange( course.Notes.Split( new[] { '\r', '\n' } ).Where( x => !string.IsNullOrEmpty( x ) ) );
                // The reason is appended last, wrapped in asterisks, only when the printer asks
                // for it and it has non-whitespace text.
                if (showCancellationReason && !string.IsNullOrWhiteSpace( course.CancellationReason ))
                {
                    result.Add( "*** " + course.CancellationReason + " ***" );
                }
                return result.ToArray();
            }
        }
    }
}
