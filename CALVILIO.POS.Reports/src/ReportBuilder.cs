/*
 * Base class that turns a report object into a configured ReportViewer LocalReport.
 * ConfigureLocalReport loads the main layout and any subreport layouts from embedded resources and
 * passes each one through the injected localizeReport function with the current language code. It
 * then adds the data sources and parameters and hooks up subreport data. Subclasses supply the
 * resource name, parameters and data sources, and they can add subreports or turn off the default
 * logo parameters. ExportTo builds a new LocalReport and renders it to bytes.
 */
using Microsoft.Reporting.WinForms;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Loader;

namespace CALVILIO.POS.Reports
{
    public abstract class ReportBuilder<TReport>
    {
        /// <summary>
        /// Takes the raw layout stream and a language code and returns the stream that is actually
        /// loaded, for the main layout and for subreport layouts alike.
        /// </summary>
        private readonly Func<Stream, string, Stream> localizeReport;

        protected abstract string GetEmbeddedResourceName();
        protected abstract IEnumerable<ReportParameter> GetParameters(TReport report);
        protected abstract IEnumerable<ReportDataSource> GetDataSources(TReport report);

        protected ReportBuilder(Func<Stream, string, Stream> localizeReport)
        {
            this.localizeReport = localizeReport;
        }

        protected virtual bool IncludeDefaultParameters
        {
            get { return true; }
        }

        public void ConfigureLocalReport(LocalReport localReport, TReport report)
        {
            // The using disposes the resource stream once the definition is loaded; the stream
            // returned by localizeReport is not disposed here.
            using(var reportDefinitionStream = GetEmbeddedResourceStream(GetEmbeddedResourceName()))
                localReport.LoadReportDefinition(localizeReport(reportDefinitionStream, Localize.CurrentLanguageCode));

            GetSubreportsResources().Each(resource => {
                using(var subreportDefinitionStream = GetEmbeddedResourceStream(resource))
                    localReport.LoadSubreportDefinition(resource, localizeReport(subreportDefinitionStream, Localize.CurrentLanguageCode));
            });

            localReport.EnableExternalImages = true;
            
            GetDataSources(report).Each(ds => localReport.DataSources.Add(ds));

            var parameters = GetParameters(report);
            if(IncludeDefaultParameters)
                parameters = parameters.Concat(new[]
                                                   {
                                                       new ReportParameter("AppLogo", "file:////" + Path.Combine(AppContext.BaseDirectory, "ReportLogo.bmp")),
                                                       new ReportParameter("CALVILIOLogo", "file:////" + Path.Combine(AppContext.BaseDirectory, "ReportLogoCALVILIO.bmp")),
                                                   });
            // The subclasses' iterator parameters are produced only here, when SetParameters
            // enumerates the sequence.
            localReport.SetParameters(parameters);

            // The handler captures report, so subreport data is fetched only when the report
            // renders a subreport, and it is chosen by that subreport's path.
            localReport.SubreportProcessing += delegate(object sender, SubreportProcessingEventArgs args)
            {
                GetSubreportDataSources(args.ReportPath, report).Each(args.DataSources.Add);
            };
        }

        /// <summary>
        /// Loads the layout from "CALVILIO.POS.Reports.&lt;name&gt;.rdlc" inside the reports
        /// assembly; a missing resource gives a null stream.
        /// </summary>
        private static Stream GetEmbeddedResourceStream(string resourceName)
        {
            const string resourcesNamespace = "CALVILIO.POS.Reports";
            var resourceNameWithExtension = resourcesNamespace + "." + resourceName + ".rdlc";
            var pluginLocation = Path.Combine(AppContext.BaseDirectory, "CALVILIO.POS.Reports.dll");
            
            return AssemblyLoadContext.Default.LoadFromAssemblyPath(pluginLocation).GetManifestResourceStream(resourceNameWithExtension);
        }

        protected virtual IEnumerable<string> GetSubreportsResources()
        {
            yield break;
        }

        protected virtual IEnumerable<ReportDataSource> GetSubreportDataSources(string reportPath, TReport report)
        {
            yield break;
        }

        public byte[] ExportTo(ReportFileType fileType, TReport report)
        {
            var localReport = new LocalReport();
            ConfigureLocalReport(localReport, report);
            // Any file type other than PDF or Excel throws; Excel is rendered as "EXCELOPENXML",
            // which is the .xlsx format.
            switch(fileType)
            {
                case ReportFileType.PDF:
                    return localReport.Render("PDF");
                case ReportFileType.Excel:
                    return localReport.Render("EXCELOPENXML");
                default:
                    throw new ArgumentOutOfRangeException("fileType");
            }
        }
    }
}
