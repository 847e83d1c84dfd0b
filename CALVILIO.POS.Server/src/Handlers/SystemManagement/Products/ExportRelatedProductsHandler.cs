/*
 * Asks IExportRelatedProductsService to export data for one product id and returns the result as
 * the File of an ExportRelatedProductsResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class ExportRelatedProductsHandler : AutoCommitMessageHandler<ExportRelatedProductsRequest>
    {
        private readonly IExportRelatedProductsService service;

        public ExportRelatedProductsHandler(IExportRelatedProductsService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(ExportRelatedProductsRequest request)
        {
            // The export happens entirely in the service; the handler adds no checks and passes
            // the value through unchanged.
            var file = service.Export(request.ProductId);
            return new ExportRelatedProductsResponse { File = file };
        }
    }
}
