/*
 * Validates one named section of an imported XML document against its embedded XSD. The section is
 * found as a child of the document's root element. A document without that section counts as
 * valid, and any schema error or warning turns into a single localized failure message.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.IntegrationServices.Xsd;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class XDocumentValidator : IDocumentValidator<XDocument>
    {
        public ImportResult ValidateFrom(XDocument document, string elementName)
        {
            // element that organizes imported data (child of root)
            var items = document.Elements().Single().Elements().SingleOrDefault(x => x.Name.LocalName == elementName);            
            
            if (items == null) return ImportResult.Valid();

            // The schema for the section is loaded by element name and bound to the empty
            // namespace. The resolver loads any referenced schemas from embedded resources located
            // through XsdNamespaceLocator.
            var result = items.Validate(
                new EmbeddedResourceXmlResolver(typeof (XsdNamespaceLocator)),
                new Dictionary<XNamespace, XmlReader>
                {
                    { XNamespace.Get(""), XmlReader.Create(new StringReader(elementName.GetXsdContent(typeof(XsdNamespaceLocator)))) }
                });
            
            // Warnings fail the import just as errors do.
            if (!result.HasErrors && !result.HasWarnings)
                return ImportResult.Valid();
            
            // Errors and warnings are merged with duplicates removed and joined one per line into
            // the failure text.
            var messages = result.Errors.Union(result.Warnings).Aggregate(new StringBuilder(), (x, y) => x.AppendLine(y));
            return ImportResult.Failure(Localize.Text(Res.Msg.MSG_INVALID_IMPORT_DOCUMENT_FORMAT_RUN_VALIDATION_TOOL,elementName,messages));
        }
    }
}
