/*
 * Parses a whole string into an XDocument; malformed XML throws an XmlException.
 */
using System.Xml.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public class XmlParser : IParser<XDocument>
{
    public XDocument Parse(string content)
    {
        return XDocument.Parse(content);
    }
}
