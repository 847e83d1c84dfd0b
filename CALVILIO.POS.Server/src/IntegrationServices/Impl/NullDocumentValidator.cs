/*
 * Validator that accepts every document and element without inspecting them.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class NullDocumentValidator<TDocument> : IDocumentValidator<TDocument>
    {
        public ImportResult ValidateFrom(TDocument document, string elementName)
        {
            return ImportResult.Valid();
        }
    }
}
