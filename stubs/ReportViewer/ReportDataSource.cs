// Stands in for Microsoft.Reporting.WinForms.ReportDataSource of the ReportViewer local-report
// renderer, which no registry serves for net48: the rows of one named dataset of a report.

using System.Collections;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        internal string Name { get; private set; }
        internal object Value { get; private set; }

        /// <summary>
        /// The value is a collection of rows (read when the report renders), or a single row.
        /// </summary>
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        internal IEnumerable<object> GetRows()
        {
            if(Value == null)
                return Enumerable.Empty<object>();
            if(Value is IEnumerable rows && !(Value is string))
                return rows.Cast<object>();
            return new[] { Value };
        }
    }
}
