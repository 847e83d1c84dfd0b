/*
 * Produces the print previews of an invoice for the web client. The print job batch is built for
 * the POS that the invoice belongs to. Each preview in the batch is mapped to a DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Bus.SystemManagement.Messages;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetInvoicePreviewFromWebHandler : AutoCommitMessageHandler<GetInvoicePreviewFromWebRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;

        public GetInvoicePreviewFromWebHandler(IInvoiceRepository invoiceRepository, IPrintJobBatchFactory batchFactory, IMapper<PrintPreview, PrintPreviewDTO> mapper)
        {
            this.invoiceRepository = invoiceRepository;
            this.batchFactory = batchFactory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetInvoicePreviewFromWebRequest request)
        {
            var invoice = invoiceRepository.FindById(request.InvoiceId);
            // The batch is created with the invoice's own POS. Unlike the terminal handler, it
            // does not use a sender POS id. False and null are passed for the remaining options,
            // so no content replacement is applied.
            var previews = batchFactory.Create(invoice.Pos, invoice, false, null).GetPrintPreview();

            // Select with ToArray maps every preview now, so the response carries a complete
            // array.
            return new GetInvoicePreviewFromWebResponse
            {
                Previews = previews.Select(mapper.Map).ToArray()
            };
        }
    }
}
