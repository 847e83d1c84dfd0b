/*
 * Answers a create request with an editing DTO mapped from a freshly constructed InternalSupplier,
 * so the form starts from whatever values a new entity holds. Nothing is read from or written to
 * any repository, and the DTO is not stored until a later save request sends it back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using AbstractMessage = CALVILIO.POS.Bus.Common.Messages.AbstractMessage;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
	public class CreateInternalSupplierHandler : AbstractMessageHandler<CreateInternalSupplierRequest>
	{
		private readonly IMapper<InternalSupplier, InternalSupplierForEditionDTO> mapper;

		public CreateInternalSupplierHandler(IMapper<InternalSupplier, InternalSupplierForEditionDTO> mapper) => this.mapper = mapper;

		public override AbstractMessage Handle(CreateInternalSupplierRequest message)
		{
			return new CreateInternalSupplierResponse
			{
				Data = this.mapper.Map(new InternalSupplier())
			};
		}
	}
}
