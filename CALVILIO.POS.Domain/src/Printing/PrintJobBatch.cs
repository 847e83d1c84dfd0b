/*
 * Groups print jobs for one printer, one language, one document id and one job type, and prints
 * them together. Print repeats the whole set numberOfCopies times. In each pass it runs DoPrint on
 * every job before marking any job's data printed. Each job's own copy count and MarkAsPrinted
 * override are not used.
 */
using System.Linq;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;


namespace CALVILIO.POS.Domain.Printing
{
	using CALVILIO.Common.DBC;

	public class PrintJobBatch
	{
		readonly PrintJob[] jobs;
		readonly int numberOfCopies;

		public PrintJobBatch (PrintJob[] jobs, int numberOfCopies)
		{
			// Rejects null or empty arrays before the checks below, because they would enumerate
			// the jobs.
			Check.Require (jobs != null && jobs.Any (), "Debe haber al menos un trabajo de impresión");
			Check.Require (jobs.Select (x => x.PrinterName).Distinct ().Count () == 1, "Todos los jobs deben ir a la misma impresora");
			Check.Require (jobs.Select (x => x.LanguageCode).Distinct ().Count () == 1, "Todos los jobs deben ser para el mismo idioma");
			Check.Require (jobs.Select (x => x.Data.Id).Distinct ().Count () == 1, "Todos los jobs deben ser para el mismo documento");
			Check.Require (jobs.Select (x => x.GetType ()).Distinct ().Count () == 1, "Todos los jobs deben ser del mismo tipo");

			this.jobs = jobs;
			this.numberOfCopies = numberOfCopies;
		}

		public PrintJob MainJob
		{
			// The first job represents the batch.
			get { return jobs [0]; }
		}

		public RdlPrintPreviewType PrintPreviewType
		{
			// Only works when the first job is an RdlPrintJob; otherwise the cast in As throws.
			set { MainJob.As<RdlPrintJob> ().PrintPreviewType = value; }
		}

		public void Print ()
		{
			for (var i = 0; i < numberOfCopies; i++) {
				jobs.Each (j => j.DoPrint ());
				jobs.Each (j => j.Data.Printed ());
			}
		}

		public PrintPreview[] GetPrintPreview ()
		{
			return jobs.Select (printJob => printJob.GetPrintPreview ()).ToArray();
		}
	}
}
