/*
 * Loads the internal supplier with the request's Id and returns it mapped to the editing DTO. The
 * DTO keeps the real Id, so a later save updates that record rather than creating one. Only reads
 * are made here; the changes are written by SaveInternalSupplierHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using AbstractMessage = CALVILIO.POS.Bus.Common.Messages.AbstractMessage;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
	public class EditInternalSupplierHandler : AutoCommitMessageHandler<EditInternalSupplierRequest>
	{
		private readonly IInternalSupplierRepository repository;
		private readonly IMapper<InternalSupplier, InternalSupplierForEditionDTO> mapper;

		public EditInternalSupplierHandler(IInternalSupplierRepository repository, IMapper<InternalSupplier, InternalSupplierForEditionDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(EditInternalSupplierRequest request)
		{
			InternalSupplier internalSupplier = this.repository.FindById(request.Id);

			return new EditInternalSupplierResponse { Data = this.mapper.Map(internalSupplier) };
		}
	}
}
