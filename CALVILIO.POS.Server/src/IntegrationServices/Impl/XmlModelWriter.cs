/*
 * Adds one element named elementName under the document's single root, holding each item
 * serialized by XElementSerializer in order.
 */
using System.Xml.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public class XmlModelWriter : IModelWriter<XDocument>
{
    public void WriteTo<TModel>(XDocument document, string elementName, IEnumerable<TModel> items)
    {
        document.Elements().Single().Add(new XElement(elementName, items.Select(XElementSerializer.Serialize)));
    }
}
