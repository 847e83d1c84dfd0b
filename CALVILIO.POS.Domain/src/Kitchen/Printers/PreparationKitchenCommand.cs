/*
 * Base for kitchen commands that turn an origin's courses into printer preparations. Execute and
 * GetPreviews both call BuildPreparations, which looks only at the origin's kitchen printer: if
 * that printer serves the origin's sale center and the subclass accepts it through
 * ShouldUsePrinter, PrinterPreparation.Create splits the courses, otherwise nothing is printed or
 * previewed. Subclasses decide printer eligibility, the cancellation flag and which service call
 * prints or previews each preparation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public abstract class PreparationKitchenCommand<T> : IKitchenCommand where T : PreparationKitchenCommand<T>
    {
        private readonly KitchenCommandOrigin origin;
        private readonly IList<Course> courses;

        protected abstract bool ShouldUsePrinter( KitchenPrinter p );
        protected abstract bool IsCancellation { get; }
        protected abstract void PrintPreparation( IKitchenPrintingService service, PrinterPreparation preparation, string systemPrinter );
        protected abstract PrintPreview GetPreview( IKitchenPrintingService service, PrinterPreparation preparation );

        protected PreparationKitchenCommand( KitchenCommandOrigin origin, IList<Course> courses )
        {
            this.origin = origin;
            this.courses = courses;
        }

        public string UserName { get { return origin.UserName; } }
        public DateTime Date { get { return origin.Date; } }
        public string Location { get { return origin.Location; } }

        /// <summary>
        /// True only when there are no courses; a command with courses can still produce no
        /// preparations if the printer is rejected or every preparation is filtered out.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return !courses.Any();
            }
        }

        public string LanguageCode
        {
            get
            {
                return origin.LanguageCode;
            }
        }

        public IList<Course> Courses
        {
            get
            {
                return courses;
            }
        }

        /// <summary>
        /// Preparations are rebuilt on each call, so Execute and GetPreviews each work from the
        /// current course list.
        /// </summary>
        public void Execute( IKitchenPrintingService service )
        {
            BuildPreparations().Each( x => PrintPreparation( service, x, x.SystemPrinter ) );
        }

        public PrintPreview[] GetPreviews( IKitchenPrintingService service )
        {
            return BuildPreparations().Select( x => GetPreview( service, x ) ).ToArray();
        }

        private IEnumerable<PrinterPreparation> BuildPreparations()
        {
            var printer = origin.KitchenPrinter;

            var result = KitchenPrinterIsAvailableForSaleCenter( printer ) && ShouldUsePrinter( printer )
                             ? PrinterPreparation.Create( origin, origin.KitchenPrinter, courses, IsCancellation )
                             : Array.Empty<PrinterPreparation>();

            return result;
        }

        private bool KitchenPrinterIsAvailableForSaleCenter( KitchenPrinter p )
        {
            // A printer valid for all sale centers always passes; otherwise one of its listed
            // centers must match the origin's SaleCenterId by Id.
            return p.ValidForAllSaleCenters || p.ValidSaleCenters.Any( x => x.Id == origin.SaleCenterId );
        }
    }
}
