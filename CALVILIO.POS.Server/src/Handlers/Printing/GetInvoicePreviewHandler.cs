/*
 * Produces the print previews of an invoice as seen from the requesting terminal. The sender's POS
 * and the invoice are both loaded by id. A print job batch is built for that pair, and its
 * previews are mapped to DTOs.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.SystemManagement;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetInvoicePreviewHandler : AutoCommitMessageHandler<GetInvoicePreviewRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPosRepository posRepository;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;

        public GetInvoicePreviewHandler(IInvoiceRepository invoiceRepository, IPosRepository posRepository, IMapper<PrintPreview, PrintPreviewDTO> mapper, IPrintJobBatchFactory batchFactory)
        {
            this.invoiceRepository = invoiceRepository;
            this.batchFactory = batchFactory;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetInvoicePreviewRequest message)
        {
            // The POS comes from the request sender, not from invoice.Pos. The same invoice can
            // therefore preview differently depending on which terminal asks. The request is
            // expected to carry a POS id.
            var pos = posRepository.FindById(message.Sender.PosId.Value);
            var invoice = invoiceRepository.FindById(message.InvoiceId);
            // False and null are passed for the batch options, which matches the web preview
            // handler. Only the POS argument differs between the two.
            var previews = batchFactory.Create(pos, invoice, false, null).GetPrintPreview();

            return new GetInvoicePreviewResponse
            {
                Previews = previews.Select(mapper.Map).ToArray()
            };
        }
    }
}
