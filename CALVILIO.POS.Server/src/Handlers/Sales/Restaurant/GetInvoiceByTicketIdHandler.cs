/*
 * Answers a request for a ticket's invoice by looking the invoice up through the ticket id and
 * returning it in the response after mapping it from the domain Invoice to its InvoiceDTO transfer
 * form.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetInvoiceByTicketIdHandler : AutoCommitMessageHandler<GetInvoiceByTicketIdRequest>
	{
		private readonly IInvoiceRepository invoiceRepository;
		private readonly IMapper<Invoice, InvoiceDTO> mapper;

		public GetInvoiceByTicketIdHandler(IInvoiceRepository invoiceRepository, IMapper<Invoice, InvoiceDTO> mapper)
		{
			this.invoiceRepository = invoiceRepository;
			this.mapper = mapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetInvoiceByTicketIdRequest request)
		{
			// The lookup result goes straight to the mapper with no check of its own, so whatever
			// FindByTicketId returns for a ticket is what the mapper receives.
			var invoice = invoiceRepository.FindByTicketId(request.TicketId);
			return new GetInvoiceByTicketIdResponse {Invoice = mapper.Map(invoice)};
		}
	}
}
