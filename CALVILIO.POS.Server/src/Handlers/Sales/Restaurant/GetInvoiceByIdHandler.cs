/*
 * Loads an invoice by id and returns it as a DTO, or as an empty InvoiceDTO when none is found.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetInvoiceByIdHandler : AutoCommitMessageHandler<GetInvoiceByIdRequest>
	{
		private readonly IInvoiceRepository repository;
		private readonly IMapper<Invoice, InvoiceDTO> mapper;

		public GetInvoiceByIdHandler(IInvoiceRepository repository, IMapper<Invoice, InvoiceDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(GetInvoiceByIdRequest request)
		{
			return new GetInvoiceByIdResponse
			{
				Invoice = repository.FindById(request.InvoiceId).ToMaybe().Convert(x => mapper.Map(x)).GetValueOr(new InvoiceDTO())
			};
		}
	}
}
