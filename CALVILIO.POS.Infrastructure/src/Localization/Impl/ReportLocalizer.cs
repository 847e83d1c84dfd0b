/*
 * Translates a report definition. It loads the XML, replaces the text of Value, ToolTip and Label
 * elements that carry an rd:LocID attribute with the localizer's text for that key, and returns
 * the result as a new UTF-8 stream.
 */
using System.IO;
using System.Text;
using System.Xml;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Localization.Impl
{
    public class ReportLocalizer : IReportLocalizer
    {
        private readonly ILocalizerFactory localizerFactory;

        public ReportLocalizer(ILocalizerFactory localizerFactory)
        {
            this.localizerFactory = localizerFactory;
        }

        public Stream Localize(Stream reportDefinition, string language)
        {
            //Buscamos en el fichero todos los campos LocID y los traducimos
            using (var localizer = localizerFactory.GetLocalizer(language))
            {
                // Rewinds before loading, so the input stream must be seekable.
                reportDefinition.Position = 0;
                var document = new XmlDocument();
                document.Load(reportDefinition);

                var nsmgr = new XmlNamespaceManager(document.NameTable);
                // Elements are matched only in this report-definition namespace, so a report that
                // declares another schema namespace comes back with no text replaced.
                nsmgr.AddNamespace("nm", "http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition");
                nsmgr.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

                var xmlTags = new[] { "Value", "ToolTip", "Label" };

                foreach (var tag in xmlTags)
                {
                    var nodes = document.DocumentElement.SelectNodes(string.Format("//nm:{0}[@rd:LocID]", tag), nsmgr);
                    foreach (XmlNode node in nodes)
                    {
                        // Values that begin with "=" after trimming are left as they are.
                        if (node.InnerText.Trim().StartsWith("="))
                        {
                            continue;
                        }

                        var key = node.Attributes["LocID", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner"].Value;
                        var text = localizer[key];

                        // A null or empty translation keeps the original text.
                        if (!string.IsNullOrEmpty(text))
                        {
                            node.InnerText = text;
                        }
                    }
                }

                // Only the root element is serialized, so any XML declaration is dropped. The
                // localizer is disposed on leaving the using block, after this stream is built.
                return new MemoryStream(Encoding.UTF8.GetBytes(document.DocumentElement.OuterXml));
            }
        }
    }
}
