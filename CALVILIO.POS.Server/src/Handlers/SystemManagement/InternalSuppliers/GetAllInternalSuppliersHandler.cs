/*
 * Loads the internal suppliers from the repository, turns each into its list DTO through the
 * injected mapper, and returns them in one response; it runs through the auto-commit handler base
 * like the other handlers here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using System.Linq;

using AbstractMessage = CALVILIO.POS.Bus.Common.Messages.AbstractMessage;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
	/// <summary>
	/// Lists every internal supplier mapped to its list DTO; an empty repository yields an empty
	/// array.
	/// </summary>
	public class GetAllInternalSuppliersHandler : AutoCommitMessageHandler<GetAllInternalSuppliersRequest>
	{
		private readonly IInternalSupplierRepository repository;
		/// <summary>
		/// Converts one domain record to the list shape sent back to the client.
		/// </summary>
		private readonly IMapper<InternalSupplier, InternalSupplierInListDTO> mapper;

		public GetAllInternalSuppliersHandler(IInternalSupplierRepository repository, IMapper<InternalSupplier, InternalSupplierInListDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(GetAllInternalSuppliersRequest request)
		{
			// The results are copied into an array first, so the repository is read in full before
			// any mapping runs.
			InternalSupplier[] internalSuppliers = this.repository.FindAll().ToArray();

			// Yields one DTO per record, in the order the repository returned them.
			return new GetAllInternalSuppliersResponse
			{
				All = internalSuppliers.Select(this.mapper.Map).ToArray()
			};
		}
	}
}
