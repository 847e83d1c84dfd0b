/*
 * Base for master-data exporters that write one kind of item into a document under ElementName
 * through an IModelWriter. Subclasses supply only the element name and the items to export.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public abstract class MasterDataExporter<TDocument, TModel> : IMasterDataExporter<TDocument>, ICanExportType
    {
        private readonly IModelWriter<TDocument> writer;

        protected MasterDataExporter(IModelWriter<TDocument> writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Matches the requested type against ElementName ignoring case, e.g. "products" matches
        /// "Products".
        /// </summary>
        public bool CanExport(string type)
        {
            return type.ToLower() == ElementName.ToLower();
        }

        public void ExportTo(TDocument document, ExportMasterDataParamsDTO @params)
        {
            // The items are read once. When there are none, nothing is written, so the section is
            // absent from the document instead of being an empty array.
            var items = GetItemsToExport(@params).ToArray();
            if (items.Length > 0)
            {
                writer.WriteTo(document, ElementName, items);
            }
        }

        protected abstract string ElementName { get; }

        protected abstract IEnumerable<TModel> GetItemsToExport(ExportMasterDataParamsDTO @params);
    }
}
