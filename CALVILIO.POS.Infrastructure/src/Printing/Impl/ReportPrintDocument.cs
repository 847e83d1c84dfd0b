using System;
using System.Drawing.Printing;
using log4net;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// A local report bound to a printer: it prints the rendered report or returns it as a preview.
    /// The report is rendered as PDF, the one page format the renderer gives; the renderer lays out
    /// its own pages, so the paper kind asked for goes unused.
    /// </summary>
    public class ReportPrintDocument
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReportPrintDocument));

        private readonly string printerName;
        private readonly LocalReport report;

        public ReportPrintDocument(string printerName, LocalReport report, PaperKind paperKind)
        {
            this.printerName = printerName;
            this.report = report;
        }

        /// <summary>
        /// Renders the report on the caller's thread and sends it to the printer on the raw
        /// printing path, which throws only for an unknown printer and logs later failures.
        /// </summary>
        public void StartBackgroundPrinting()
        {
            RawPrinter.SendBytesAsync(printerName, GetPreviewAsPdf(), log);
        }

        public byte[] GetPreviewAsPdf()
        {
            return report.Render("PDF");
        }

        /// <summary>
        /// The renderer draws no page images, so the preview is the rendered PDF document, Base64
        /// encoded, as the one entry.
        /// </summary>
        public string[] GetPreviewAsBase64Images()
        {
            return new[] { Convert.ToBase64String(GetPreviewAsPdf()) };
        }
    }
}
