// Stands in for Microsoft.Reporting.WinForms.ReportParameter of the ReportViewer local-report
// renderer, which no registry serves for net48: a named value handed to a report.

namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter
    {
        internal string Name { get; private set; }
        internal string Value { get; private set; }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The visibility only decides whether a viewer prompts for the value; the stand-in has no
        /// prompt, so it lays out every parameter.
        /// </summary>
        public ReportParameter(string name, string value, bool visible) : this(name, value)
        {
        }
    }
}
