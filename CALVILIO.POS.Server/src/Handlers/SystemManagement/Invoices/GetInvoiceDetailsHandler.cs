/*
 * Loads one invoice by its ID and, if found, returns it mapped for list display together with its
 * rendered print previews and the audit events of its tickets. Previews come from a print job
 * built for the invoice's own POS. Events are fetched by the global IDs of the tickets the invoice
 * covers. All three are then packed into one details DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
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
    /// <summary>
    /// Same as the series-and-number lookup but by invoice ID.
    /// </summary>
    public class GetInvoiceDetailsHandler : AutoCommitMessageHandler<GetInvoiceDetailsRequest>
    {        
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;
        private readonly IMapper<Domain.Documents.Invoice, InvoiceInListDTO> invoiceMapper;
        private readonly IAuditEventDAO eventsDAO;

        /// <summary>
        /// All five dependencies are stored unchanged in readonly fields, and the class keeps no
        /// other state between requests.
        /// </summary>
        public GetInvoiceDetailsHandler(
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

        protected override AbstractMessage Process(GetInvoiceDetailsRequest request)
        {
            var invoice = this.invoiceRepository.FindById(request.InvoiceId);
            if(invoice == null)
            {
                // When nothing is found the reply is a GetInvoiceDetailsResponse without details.
                return new GetInvoiceDetailsResponse();
            }

            // Previews are rendered per request and never stored.
            var previews = this.batchFactory.Create(invoice.Pos, invoice, false, null).GetPrintPreview();
            // ToArray runs the event lookup here, so the DTO holds a fixed array rather than a
            // deferred query.
            var events = this.eventsDAO.FindForTickets(invoice.GetTicketGlobalIds()).ToArray();

            // Each part is mapped separately, and Select keeps the previews in the order
            // GetPrintPreview returned them.
            return new GetInvoiceDetailsResponse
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
