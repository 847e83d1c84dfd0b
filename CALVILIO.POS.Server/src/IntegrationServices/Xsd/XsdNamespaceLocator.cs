/*
 * Declares an empty internal class that holds no members or behavior.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Xsd {

    internal class XsdNamespaceLocator
    {
    }
}
