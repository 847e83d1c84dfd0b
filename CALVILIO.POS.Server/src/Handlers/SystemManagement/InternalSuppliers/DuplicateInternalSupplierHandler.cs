/*
 * Loads an existing internal supplier and returns its editing DTO as the starting point for a
 * copy. Nothing is saved here; the copy only becomes a record if the client later sends it back to
 * be saved.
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
	public class DuplicateInternalSupplierHandler : AutoCommitMessageHandler<DuplicateInternalSupplierRequest>
	{
		private readonly IInternalSupplierRepository repository;
		private readonly IMapper<InternalSupplier, InternalSupplierForEditionDTO> mapper;

		public DuplicateInternalSupplierHandler(IInternalSupplierRepository repository, IMapper<InternalSupplier, InternalSupplierForEditionDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(DuplicateInternalSupplierRequest request)
		{
			InternalSupplier internalSupplier = this.repository.FindById(request.Id);
			InternalSupplierForEditionDTO dto = this.mapper.Map(internalSupplier);

			// Resetting Id to 0 makes SaveInternalSupplierHandler.GetInternalSupplier build a new
			// InternalSupplier instead of loading and overwriting the source record.
			dto.Id = 0;

			return new DuplicateInternalSupplierResponse { Data = dto };
		}
	}
}
