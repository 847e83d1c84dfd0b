/*
 * Exports every Color in the current unit of work's session as ColorModel items under the Colors
 * element. It reads them with one unfiltered QueryOver list and projects each in memory.
 */
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Extensions;
using NHibernate;
using System.Collections.Generic;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class ColorExporter<TDocument> : MasterDataExporter<TDocument, ColorModel>
    {
        public ColorExporter(IModelWriter<TDocument> writer) : base(writer) { }

        protected override string ElementName
        {
            get { return "Colors"; }
        }

        protected override IEnumerable<ColorModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // The parameters take no part in the query. Value is wrapped as found under the name
            // Value, which the importer reads back through IsPresent.
            return UnitOfWork.CurrentSession.QueryOver<Color>()
                .List<Color>()
                .Select(color => new ColorModel {
                    Id = color.Id,
                    Name = color.Name,
                    Priority = color.Priority,
                    Value = color.Value.AsFound("Value")
                });
        }
    }
}
