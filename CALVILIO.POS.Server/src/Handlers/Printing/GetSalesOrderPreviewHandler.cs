/*
 * Builds the print previews of a sales order as printed by the requesting terminal. The terminal
 * comes from the sender's PosId and the order from the request id. The batch factory combines them
 * into a print job batch, and each of the batch's previews is mapped to a DTO and returned as an
 * array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetSalesOrderPreviewHandler : AutoCommitMessageHandler<GetSalesOrderPreviewRequest>
    {
        readonly ISalesOrderRepository salesOrderRepository;
        readonly IPosRepository posRepository;
        readonly IPrintJobBatchFactory batchFactory;
        readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;

        public GetSalesOrderPreviewHandler(
            ISalesOrderRepository salesOrderRepository,
            IPosRepository posRepository,
            IMapper<PrintPreview, PrintPreviewDTO> mapper,
            IPrintJobBatchFactory batchFactory)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.batchFactory = batchFactory;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetSalesOrderPreviewRequest message)
        {
            // PosId is nullable, so reading Value throws InvalidOperationException when the sender
            // carries no terminal id.
            var terminal = posRepository.FindById(message.Sender.PosId.Value);
            var order = salesOrderRepository.GetById(message.OrderId);

            var previews = batchFactory.Create(terminal, order).GetPrintPreview();

            // The array holds one DTO for each preview from the batch, in the order the batch
            // yields them.
            return new GetSalesOrderPreviewResponse
            {
                Previews = previews.Select(mapper.Map).ToArray()
            };
        }
    }
}
