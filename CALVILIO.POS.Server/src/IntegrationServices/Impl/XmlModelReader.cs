/*
 * Reads models from the child element with the given name under the document's single root. A
 * missing element is valid and yields no items. Any deserialization error is logged and returned
 * as a failure that carries a localized message and the exception.
 */
using System.Xml.Linq;

using CALVILIO.POS.Common.Localization;

using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public class XmlModelReader : IModelReader<XDocument>
{
    private readonly ILog logger;

    public XmlModelReader(ILog logger)
    {
        this.logger = logger;
    }

    public ImportResult ReadFrom<TModel>(XDocument document, string elementName, out IEnumerable<TModel> items)
    {
        // Assigned first, so items is an empty list on every return path.
        items = [];

        var parentElement = document.Elements().Single().Elements().SingleOrDefault(x => x.Name.LocalName == elementName);

        if (parentElement is null)
        {
            return ImportResult.Valid();
        }

        try
        {
            // ToList deserializes inside the try, so errors are caught and items stays empty on
            // failure.
            items = parentElement
                    .Elements()
                    .Select(XElementSerializer.Deserialize<TModel>)
                    .ToList();

            return ImportResult.Valid();
        }
        catch (Exception e)
        {
            var userMessage = Localize.Text(Res.Msg.MSG_ERROR_WHILE_PARSING_ITEMS, elementName);
            this.logger.Error(userMessage, e);

            return ImportResult.Failure(userMessage, e);
        }
    }
}
