/*
 * Declares an internal class whose only member is an empty constructor.
 */
using System.Xml.Schema;
using log4net;

namespace CALVILIO.POS.Server.TBAI.Xsd
{
    internal class XsdNamespaceLocator
    {
        public XsdNamespaceLocator()
        {
        }
    }
}
