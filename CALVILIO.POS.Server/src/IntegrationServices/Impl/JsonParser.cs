/*
 * Parses raw text into a JObject; the text must hold a JSON object at its root.
 */
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class JsonParser : IParser<JObject>
    {
        public JObject Parse(string content)
        {
            return JObject.Parse(content);
        }
    }
}
