// Stands in for Microsoft.Reporting.WinForms.SubreportProcessingEventArgs and its handler delegate
// of the ReportViewer local-report renderer, which no registry serves for net48: raised while a
// report renders, once for each subreport, so that the caller hands over the subreport's datasets.

namespace Microsoft.Reporting.WinForms
{
    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(string reportPath)
        {
            ReportPath = reportPath;
            DataSources = new ReportDataSourceCollection();
        }

        /// <summary>
        /// The name the subreport definition was loaded under.
        /// </summary>
        public string ReportPath { get; private set; }

        public ReportDataSourceCollection DataSources { get; private set; }
    }
}
