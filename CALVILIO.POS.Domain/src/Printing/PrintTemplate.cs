/*
 * Holds a print template as an entity with logical deletion whose subclasses state their template
 * type and description and build the print job for a given printer, data, copy count and executor.
 * A shared Null template reports EscPos, keeps empty parameters and hands back the shared no-op
 * job, so callers need no null checks. As and Is test the runtime type of a template.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing
{
    public abstract class PrintTemplate : LogicalDeletionEntity<PrintTemplate>
	{
		public static readonly PrintTemplate Null = new NullPrintTemplate ();

		class NullPrintTemplate : PrintTemplate
		{
			public NullPrintTemplate ()
			{
				Name = string.Empty;
				Parameters = new TemplateParameters ();
			}

			public override PrintTemplateType Type
			{
				get { return PrintTemplateType.EscPos; }
			}

			public override string Description
			{
				get { return string.Empty; }
			}

			public override string Name
			{
				get { return base.Name; }
				// Setters ignore writes so the shared instance never changes.
				set { }
			}

			public override TemplateParameters Parameters
			{
				// Returns a fresh object each time, so changes to it are discarded.
				get { return new TemplateParameters (); }
				set { }
			}

			public override PrintJob CreatePrintJob (string printerName, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor)
			{
				// Every printer, data and copy count gets the same no-op job, so printing through
				// the null template outputs nothing.
				return PrintJob.Null;
			}
		}

		public abstract PrintTemplateType Type { get; }
		public abstract string Description { get; }
		public abstract PrintJob CreatePrintJob (string printerName, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor);

		public virtual string Name { get; set; }

		public virtual TemplateParameters Parameters { get; set; }

		public virtual string LanguageCode { get; set; }

		protected PrintTemplate ()
		{
			Name = "";
			Parameters = new TemplateParameters ();
			// New templates start in the default language until a code is set.
			LanguageCode = Language.DEFAULT.Code;
		}

		/// <summary>
		/// Unlike As on PrintJob, this returns null on a type mismatch instead of throwing.
		/// </summary>
		public virtual T As<T> () where T : PrintTemplate
		{
			return this as T;
		}

		/// <summary>
		/// True for T itself and for any subclass of T.
		/// </summary>
		public virtual bool Is<T> () where T : PrintTemplate
		{
			return this is T;
		}

		public override string ToString ()
		{
			return "Plantilla de Impresión/{0}: {1}".FormatWith (Id, Name);
		}
	}
}
