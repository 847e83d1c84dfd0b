// Stands in for Microsoft.Reporting.WinForms.ReportDataSourceCollection of the ReportViewer
// local-report renderer, which no registry serves for net48: the datasets given to a report.

using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        internal ReportDataSourceCollection()
        {
        }
    }
}
