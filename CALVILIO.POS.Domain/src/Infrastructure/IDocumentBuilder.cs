/*
 * Renders a document in a given language from a template file or from raw content, filling it from
 * data sources; a third variant builds from a template without renderers.
 */
namespace CALVILIO.POS.Domain.Infrastructure
{
    public interface IDocumentBuilder
    {
        string BuildFromFile(string templateFile, string language, params DocumentDataSource[] dataSources);
        string BuildFromContent(string content, string language, params DocumentDataSource[] dataSources);
        string BuildFromFileWithoutRenderers(string templateName, string language, params DocumentDataSource[] dataSources);
	}
}
