/*
 * Finds an invoice by its series and number and returns it mapped to a DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetInvoiceBySerialNumberHandler : AutoCommitMessageHandler<GetInvoiceBySerialNumberRequest>
	{
		private readonly IInvoiceRepository invoiceRepository;
		private readonly IMapper<Invoice, InvoiceDTO> mapper;

		public GetInvoiceBySerialNumberHandler(
			IInvoiceRepository invoiceRepository,
			IMapper<Invoice, InvoiceDTO> mapper)
		{
			this.invoiceRepository = invoiceRepository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(GetInvoiceBySerialNumberRequest request)
		{
			Invoice invoice = invoiceRepository.FindBySerialNumber(request.Serie, request.Number);
			// This is the same fallback as the lookup by id, written as a null check. For example,
			// if no invoice has series A and number 15, the response holds a new empty InvoiceDTO.
			InvoiceDTO invoiceDTO = invoice != null ? mapper.Map(invoice) : new InvoiceDTO();

			return new GetInvoiceBySerialNumberResponse
			{
				Invoice = invoiceDTO
			};
		}
	}
}
