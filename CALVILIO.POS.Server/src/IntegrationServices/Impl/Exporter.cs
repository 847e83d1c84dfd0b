/*
 * Base class for exporters that select items from the export parameters and pass them to an
 * injected writer under one element name. A caller tests CanExport with a type string, then calls
 * ExportTo with the target document.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public abstract class Exporter<TDocument, TModel> : IExporter<TDocument>, ICanExportType
    {
        private readonly IModelWriter<TDocument> writer;

        protected abstract string ElementName { get; }

        protected Exporter(IModelWriter<TDocument> writer)
        {
            this.writer = writer;
        }

        public bool CanExport(string type)
        {
            // The match ignores letter case, so "Tickets" and "tickets" both select an exporter
            // whose ElementName is "tickets".
            return type.ToLower() == this.ElementName.ToLower();
        }

        protected abstract IEnumerable<TModel> GetItemsToExport(ExportDataParamsDTO @params);

        public void ExportTo(TDocument document, ExportDataParamsDTO @params)
        {
            var items = this.GetItemsToExport(@params).ToArray();

            // An empty selection writes nothing, so the document gets no element for this type.
            if (items.Length > 0)
                this.writer.WriteTo(document, this.ElementName, items);
        }
    }
}
