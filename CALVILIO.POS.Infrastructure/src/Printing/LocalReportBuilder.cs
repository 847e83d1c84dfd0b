/*
 * Merges a header and a footer report definition into a body one, all three parsed from XML
 * strings. The constructor merges at once and keeps only the UTF-8 bytes of the merged body. Build
 * passes those bytes through the localizer and loads them into a new LocalReport on each call.
 * LocalizeUsing must be called before Build, because Build uses the localizer and language fields
 * without checking them.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public class LocalReportBuilder
    {
        private static readonly XNamespace NS =
            "http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition";

        private readonly byte[] bytes;

        public LocalReportBuilder(string header, string body, string footer)
        {
            bytes = BuildReport(XDocument.Parse(header), XDocument.Parse(body), XDocument.Parse(footer));
        }

        /// <summary>
        /// The header goes in above the body's own header items, and the footer's items go below
        /// the body's footer items. The body document is changed in place and then serialized.
        /// </summary>
        private static byte[] BuildReport(XDocument header, XDocument body, XDocument footer)
        {
            MergeSection(body, header, SectionType.Header.GetDescription(), Merge.AboveCurrent);
            MergeSection(body, footer, SectionType.Footer.GetDescription(), Merge.BelowCurrent);

            using (var stream = new MemoryStream())
            {
                using (var xmlTextWriter = new XmlTextWriter(stream, global::System.Text.Encoding.UTF8))
                {
                    body.Save(xmlTextWriter);

                    // Flushing before ToArray makes sure the writer's buffered output has reached
                    // the stream.
                    xmlTextWriter.Flush();

                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Each document must hold exactly one element with the section's name, or Single throws.
        /// The delta is taken before any items are copied, so only the items of the section being
        /// pushed down are offset. After that, the source items and embedded images are added to
        /// the target.
        /// </summary>
        private static void MergeSection(XDocument targetDocument, XContainer sourceDocument, string sectionName, Merge where)
        {
            var source = sourceDocument.Descendants(NS + sectionName).Single();
            var target = targetDocument.Descendants(NS + sectionName).Single();

            var deltaHeight = MergeHeightAndGetDelta(target, source, where);

            UpdateReportItemsTopByDelta((where == Merge.AboveCurrent) ? target : source, deltaHeight);

            MergeReportItems(target, source);
            MergeImages(targetDocument, sourceDocument);
        }

        /// <summary>
        /// Sets the target height to the sum of both heights and returns the shift. That is the
        /// source height when merging above, or the target height before the sum when merging
        /// below. With target 30pt and source 20pt, the new height is 50pt, and items shift by 20
        /// above or by 30 below.
        /// </summary>
        private static decimal MergeHeightAndGetDelta(XElement target, XElement source, Merge where)
        {
            var sourceHeight = UnitParsing.ParsePoints(source.GetValueOf(NS + "Height"));
            var targetHeight = UnitParsing.ParsePoints(target.GetValueOf(NS + "Height"));

            target.SetValueOf(NS + "Height", UnitParsing.FormatAsPoints(targetHeight + sourceHeight));

            return (where == Merge.AboveCurrent) ? sourceHeight : targetHeight;
        }

        private static void UpdateReportItemsTopByDelta(XContainer section, decimal deltaHeight)
        {
            foreach (var reportItem in section.Elements(NS + "ReportItems").Elements())
            {
                var reportItemTopElement = reportItem.GetOrCreateChild(NS + "Top");

                // A missing or empty Top counts as 0, so such an item ends up exactly at the
                // delta.
                var reportItemTop = string.IsNullOrEmpty(reportItemTopElement.Value)
                    ? 0.0m
                    : UnitParsing.ParsePoints(reportItemTopElement.Value);

                reportItem.SetValueOf(NS + "Top", UnitParsing.FormatAsPoints(reportItemTop + deltaHeight));
            }
        }

        private static void MergeReportItems(XElement target, XElement source)
        {
            target.GetOrCreateChild(NS + "ReportItems").Add(source.Elements(NS + "ReportItems").Elements());
        }

        private static void MergeImages(XDocument targetDocument, XContainer sourceDocument)
        {
            var sourceImages = sourceDocument.Descendants(NS + "EmbeddedImages").Elements();

            if (sourceImages.Any())
            {
                targetDocument.Root.GetOrCreateChild(NS + "EmbeddedImages").Add(sourceImages);
            }
        }

        private enum Merge
        {
            BelowCurrent,
            AboveCurrent
        }

        /// <summary>
        ///     Builds the local report ready to be used into <see cref="LocalReportPrinterDevice" />
        /// </summary>
        public LocalReport Build()
        {
            using (var originalStream = new MemoryStream(bytes))
            using (var localizedStream = localizer.Localize(originalStream, language))
            {
                var localReport = new LocalReport();

                localReport.LoadReportDefinition(localizedStream);

                return localReport;
            }
        }

        private IReportLocalizer localizer;

        private string language;

        public LocalReportBuilder LocalizeUsing(IReportLocalizer localizer, string language)
        {
            this.localizer = localizer;
            this.language = language;
            return this;
        }
    }
}
