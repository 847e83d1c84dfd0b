// Stands in for Microsoft.Reporting.WinForms.LocalReport of the ReportViewer local-report renderer,
// which no registry serves for net48 (the renderer is a host that is not rebuilt here). It holds
// what the callers hand to it (the report definition and subreport definitions, the parameters and
// the datasets) and its Render lays out the parameters, then what the definition holds: the text of
// its text boxes and, for each of its data sets, the rows of the data source given under that name
// (the data set's fields are the columns), and the same for each subreport the definition places.
// "PDF" gives a plain PDF document of text lines (PdfLayout), "EXCELOPENXML" an .xlsx workbook
// written with EPPlus (ExcelLayout). It draws no positions, styles, images or expressions.

using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private XDocument reportDefinition;
        private readonly List<KeyValuePair<string, XDocument>> subreportDefinitions = new List<KeyValuePair<string, XDocument>>();
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        /// <summary>
        /// Whether the layout may load images from file URLs; the stand-in draws no images.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        public ReportDataSourceCollection DataSources { get; private set; }

        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>
        /// Reads the definition at once, so the caller may dispose the stream afterwards.
        /// </summary>
        public void LoadReportDefinition(Stream reportDefinition)
        {
            this.reportDefinition = ReadDefinition(reportDefinition);
        }

        public void LoadSubreportDefinition(string reportName, Stream reportDefinition)
        {
            subreportDefinitions.Add(new KeyValuePair<string, XDocument>(reportName, ReadDefinition(reportDefinition)));
        }

        /// <summary>
        /// A parameter set again under the same name replaces the earlier value.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach(var parameter in parameters)
            {
                this.parameters.RemoveAll(p => p.Name == parameter.Name);
                this.parameters.Add(parameter);
            }
        }

        public byte[] Render(string format)
        {
            if(reportDefinition == null)
                throw new InvalidOperationException("The report definition for report '' has not been specified.");
            var layout = new ReportLayout();
            layout.Parameters.AddRange(parameters.Select(p => new KeyValuePair<string, string>(p.Name, p.Value ?? "")));
            layout.Add(reportDefinition, DataSources, "");

            // Each subreport that the layout places asks its caller for its datasets, as it does
            // when the layout reaches it.
            var ns = reportDefinition.Root.Name.Namespace;
            foreach(var name in reportDefinition.Descendants(ns + "Subreport").Select(s => (string)s.Element(ns + "ReportName")))
            {
                var subreport = subreportDefinitions.LastOrDefault(s => s.Key == name).Value;
                if(subreport == null)
                    continue;
                var args = new SubreportProcessingEventArgs(name);
                SubreportProcessing?.Invoke(this, args);
                layout.Add(subreport, args.DataSources, name + " / ");
            }

            switch((format ?? "").ToUpperInvariant())
            {
                case "PDF":
                    return PdfLayout.Write(layout);
                case "EXCELOPENXML":
                    return ExcelLayout.Write(layout);
                default:
                    throw new ArgumentException("The rendering extension '" + format + "' is not valid.", "format");
            }
        }

        private static XDocument ReadDefinition(Stream definition)
        {
            if(definition == null)
                return null;
            using(var reader = new StreamReader(definition))
            {
                var text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? null : XDocument.Parse(text);
            }
        }
    }
}
