using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class JsonSerializer : IJsonSerializer
    {
        private readonly IDictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateParseHandling = DateParseHandling.DateTime,
            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
        };

        /// <summary>
        /// Wraps the message in an envelope, {"CLRType": full type name, "Message": body}, so
        /// Deserialize can rebuild the concrete type.
        /// </summary>
        public string Serialize(AbstractMessage message)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                CLRType = message.GetType().FullName,
                Message = message
            }, Formatting.None, settings);
        }

        public AbstractMessage Deserialize(string json)
        {
            var jObject = ((JObject) Newtonsoft.Json.JsonConvert.DeserializeObject(json, settings));
            var messageType = (string) jObject["CLRType"];
            var method = GetMethod(messageType);
            // Invokes the cached JToken.ToObject<T>() on the "Message" token, with the envelope's
            // type as T.
            return (AbstractMessage) method.Invoke(jObject["Message"], new object[0]);
        }

        public AbstractMessage Deserialize(Stream stream, global::System.Text.Encoding encoding)
        {
            var serializer = Newtonsoft.Json.JsonSerializer.CreateDefault(settings);
            // Disposing the StreamReader also closes the caller's stream.
            using (var sr = new StreamReader(stream, encoding))
            using (var reader = new JsonTextReader(sr))
            {
                var obj = serializer.Deserialize(reader);
                var jObject = ((JObject)obj);
                var messageType = (string)jObject["CLRType"];
                var method = GetMethod(messageType);
                return (AbstractMessage)method.Invoke(jObject["Message"], new object[0]);
            }
        }

        /// <summary>
        /// Every failure, including an unknown type name, is rethrown as Exception with the type
        /// name and the original as inner exception.
        /// </summary>
        private MethodInfo GetMethod(string requestTypeName)
        {
            try
            {
                if (cache.ContainsKey(requestTypeName))
                {
                    return cache[requestTypeName];
                }

                // Types are looked up only in the CALVILIO.POS.Bus assembly. A message type from
                // another assembly gives null and throws.
                var type = Type.GetType(requestTypeName + ", CALVILIO.POS.Bus");
                if (type == null)
                {
                    throw new ArgumentException("El tipo {0} no es un tipo de mensaje válido".FormatWith(requestTypeName));
                }

                // ToObject<T>() is closed over the message type once and cached by type name to
                // avoid repeated reflection.
                var toObjectMethod = typeof(JToken).GetMethod("ToObject", Type.EmptyTypes).MakeGenericMethod(type);
                if (toObjectMethod == null)
                {
                    throw new ArgumentException("No se ha podido crear método genérico ToObject<{0}>".F(requestTypeName));
                }

                lock (cache)
                {
                    cache[requestTypeName] = toObjectMethod;
                }

                return toObjectMethod;
            }
            catch (Exception exception)
            {
                throw new Exception("Error al obtener método para {0}".F(requestTypeName), exception);
            }
        }
    }
}
