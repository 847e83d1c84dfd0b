/*
 * Builds printable previews of a sales order for the web client. The order's print job batch is
 * created for its own point of sale with no content replacement, and each preview the batch
 * returns is mapped to a DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetSalesOrderPreviewFromWebHandler : AutoCommitMessageHandler<GetSalesOrderPreviewFromWebRequest>
    {
        private readonly ISalesOrderRepository repository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<Domain.Printing.PrintPreview, PrintPreviewDTO> mapper;

        public GetSalesOrderPreviewFromWebHandler(ISalesOrderRepository repository, IPrintJobBatchFactory batchFactory, IMapper<Domain.Printing.PrintPreview, PrintPreviewDTO> mapper)
        {
            this.repository = repository;
            this.batchFactory = batchFactory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSalesOrderPreviewFromWebRequest request)
        {
            var salesOrder = repository.GetById(request.SaleOrderId);
            // Null is passed where the web print result handler forwards
            // request.ContentReplacement.
            var printJobsPreviews = batchFactory.Create(salesOrder.Pos, salesOrder, null).GetPrintPreview();

            return new GetSalesOrderPreviewFromWebResponse()
            {
                Previews = printJobsPreviews.Select(mapper.Map).ToArray()
            };
        }
    }
}
