/*
 * Validates XML text against XSD text, using the given XmlResolver for external references.
 */
using System.Xml;
namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public interface IXsdValidator
    {
        XsdValidationResult Validate(string xmlData, string xsdData, XmlResolver resolver);
    }
}
