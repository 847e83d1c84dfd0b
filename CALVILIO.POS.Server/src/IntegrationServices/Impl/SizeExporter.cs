/*
 * Exports every size in the catalogue as its id, name and priority, reading all rows through the
 * current unit-of-work session. The export parameters are not used to filter the rows.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class SizeExporter<TDocument>(IModelWriter<TDocument> writer) : MasterDataExporter<TDocument, SizeModel>(writer)
    {
        protected override string ElementName => "Sizes";

        protected override IEnumerable<SizeModel> GetItemsToExport(ExportMasterDataParamsDTO @params) =>
            UnitOfWork.CurrentSession.QueryOver<Size>()
                .List().Select(size => new SizeModel
                {
                    Id = size.Id,
                    Name = size.Name,
                    Priority = size.Priority
                });
    }
}
