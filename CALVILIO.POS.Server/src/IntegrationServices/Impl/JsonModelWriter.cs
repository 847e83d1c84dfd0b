/*
 * Writes models under a named member of a JSON document as an array of serialized objects,
 * replacing any value already stored under that name. An empty sequence still writes an empty
 * array.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class JsonModelWriter : IModelWriter<JObject>
    {
        public void WriteTo<TModel>(JObject document, string elementName, IEnumerable<TModel> items)
        {
            var arr = new JArray();
            items.Each(item => arr.Add(JObjectSerializer.Serialize(item)));
            document[elementName] = arr;
        }
    }
}
