/*
 * Looks up one invoice by series and number and returns its list view, its print previews and the
 * audit events for its tickets, all mapped to DTOs. An unknown series and number pair yields a
 * response with no details rather than an error.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GetInvoiceDetailsBySerieAndNumberHandler : AutoCommitMessageHandler<GetInvoiceDetailsBySerieAndNumberRequest>
    {        
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;
        private readonly IMapper<Domain.Documents.Invoice, InvoiceInListDTO> invoiceMapper;
        private readonly IAuditEventDAO eventsDAO;

        public GetInvoiceDetailsBySerieAndNumberHandler(
            IInvoiceRepository invoiceRepository,
            IPrintJobBatchFactory batchFactory,
            IMapper<PrintPreview, PrintPreviewDTO> previewMapper,
            IMapper<Domain.Documents.Invoice, InvoiceInListDTO> invoiceMapper,
            IAuditEventDAO eventsDAO)
        {
            this.invoiceRepository = invoiceRepository;            
            this.batchFactory = batchFactory;
            this.previewMapper = previewMapper;
            this.invoiceMapper = invoiceMapper;
            this.eventsDAO = eventsDAO;
        }

        protected override AbstractMessage Process(GetInvoiceDetailsBySerieAndNumberRequest request)
        {
            var invoice = this.invoiceRepository.FindBySerialNumber(request.Serie, request.Number);
            // No invoice means an empty response whose Details stays at its default, so callers
            // should expect Details to be unset.
            if (invoice == null)
            {
                return new GetInvoiceDetailsBySerieAndNumberResponse();
            }

            // The print job is built from the invoice's own POS, and every preview it yields is
            // mapped, in order, into Previews.
            var previews = this.batchFactory.Create(invoice.Pos, invoice, false, null).GetPrintPreview();
            // Audit events are gathered across all the ticket global IDs the invoice reports, and
            // materialised here before the response is built.
            var events = this.eventsDAO.FindForTickets(invoice.GetTicketGlobalIds()).ToArray();

            return new GetInvoiceDetailsBySerieAndNumberResponse
            {
                Details = new InvoiceDetailsDTO
                {
                    Invoice = this.invoiceMapper.Map(invoice),
                    Previews = previews.Select(this.previewMapper.Map).ToArray(),
                    AuditEvents = events
                }
            };            
        }        
    }
}
