/*
 * Abstract base for a print job bound to a printer name, document data, a copy count and an
 * executor. Subclasses provide the language, the preview and DoPrint. Print runs DoPrint and then
 * MarkAsPrinted once per copy, and MarkAsPrinted reports the print through data.Printed. A shared
 * Null instance does nothing when printed. Two jobs are equal when they have the same runtime
 * type, printer name and data.
 */
using System.Linq;

using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;


namespace CALVILIO.POS.Domain.Printing
{
    using Common.Localization;
    using CALVILIO.Common.DBC;

    public abstract class PrintJob
    {
        /// <summary>
        /// Null-object instance, shared by all callers.
        /// </summary>
        public static readonly PrintJob Null = new NullPrintJob ();

        class NullPrintJob : PrintJob
        {
            /// <summary>
            /// Built with an empty printer name, ticket data around Ticket.Null and
            /// PrintTemplate.Null, one copy and no executor, so it passes the base constructor's
            /// checks.
            /// </summary>
            public NullPrintJob ()
                : base (string.Empty, new TicketPrintData (
                    Ticket.Null, 
                    PrintTemplate.Null, 
                    false, 
                    new MajorGroupInTicketPrintData[0],
                    x => 0,
                    x => null,
                    Enumerable.Empty<Catalogue.SaleFormatPrintDetail> (),
                    QRPrintData.Null,
                    false,
                    "",
                    QRPrintData.Null,
                    QRPrintData.Null), 1, null)
            {
            }

            public override string LanguageCode
            {
                get { return Language.DEFAULT.Code; }
            }

            public override PrintPreview GetPrintPreview ()
            {
                return new EscPosPrintPreview (string.Empty, 0);
            }

            protected internal override void DoPrint ()
            {
                //Do nothing
            }
        }

        private readonly string printerName;
        private readonly DocumentPrintData data;
        private readonly int numberOfCopies;
        private readonly ITicketPrintJobExecutor executor;
        
        public abstract string LanguageCode { get; }
		public abstract PrintPreview GetPrintPreview ();

        protected internal abstract void DoPrint ();

        /// <summary>
        /// Only printerName and data are checked; with zero or negative copies, Print does nothing.
        /// The executor may be null, as it is for the Null job.
        /// </summary>
        protected PrintJob (string printerName, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor)
        {
            Check.Require (printerName != null, "printerName debe ser != null");
            Check.Require (data != null, "Los datos no pueden ser nulos");

            this.data = data;
            this.numberOfCopies = numberOfCopies;
            this.executor = executor;
            this.printerName = printerName;
        }

        public string PrinterName {
            get { return printerName; }
        }

        public DocumentPrintData Data {
            get { return data; }
        }

        protected ITicketPrintJobExecutor Executor {
            get { return executor; }
        }

        public virtual void Print ()
        {
            // Data is marked printed after every copy, so three copies call Printed three times,
            // each after its own DoPrint.
            for (var i = 0; i < numberOfCopies; i++) {
                DoPrint ();
                MarkAsPrinted ();
            }
        }

        public T As<T> () where T : PrintJob
        {
            // A plain cast, so it throws InvalidCastException when the job is not of type T.
            return (T)this;
        }

        protected internal virtual void MarkAsPrinted ()
        {
            data.Printed ();
        }

        protected bool Equals (PrintJob other)
        {
            if (other == null) {
                return false;
            }

            // No == operator is defined on PrintJob, so this is a reference comparison.
            if (this == other) {
                return true;
            }

            return Equals (other.printerName, printerName) &&
                   Equals (other.data, data);
        }

        public override bool Equals (object obj)
        {
            if (obj == null) {
                return false;
            }

            if (this == obj) {
                return true;
            }

            // Requires the exact runtime type, so jobs of different subclasses are never equal,
            // even with the same printer and data.
            if (obj.GetType () != GetType ()) {
                return false;
            }

            return Equals ((PrintJob)obj);
        }

        public override int GetHashCode ()
        {
            unchecked {
                // printerName is never null here because the constructor requires it.
                return (printerName.GetHashCode () * 397) ^ data.GetHashCode ();
            }
        }
    }
}
