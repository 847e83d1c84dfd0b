/*
 * Turns a named JSON array in an import document into typed models using JObjectSerializer, and
 * reports the outcome as an ImportResult rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using log4net;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class JsonModelReader : IModelReader<JObject>
    {
        private readonly ILog logger;

        public JsonModelReader(ILog logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// A missing element counts as valid with no items. Each child must be a JSON object or the
        /// cast fails. ToArray forces every item to be read inside the try, so any failure is
        /// logged and returned as a Failure while items stays empty.
        /// </summary>
        public ImportResult ReadFrom<TModel>(JObject document, string elementName, out IEnumerable<TModel> items)
        {
            items = Enumerable.Empty<TModel>();
            var token = document[elementName];
            if (token == null)
            {
                return ImportResult.Valid();
            }
            try
            {
                items = token.Select(t => JObjectSerializer.Deserialize<TModel>((JObject) t)).ToArray();
                return ImportResult.Valid();
            }
            catch (Exception ex)
            {
                var error = Localize.Text(Res.Msg.MSG_ERROR_WHILE_PARSING_ITEMS, elementName);
                logger.Error(error, ex);
                return ImportResult.Failure(error, ex);
            }
        }
    }
}
