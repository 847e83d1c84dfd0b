/*
 * Returns the sorted product groups for one POS group as SortableProductGroupDTOs. Instead of
 * relying on the auto-commit base, it opens its own transaction on the current unit of work and
 * commits it once the response is built.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
	public class GetProductGroupsDisplayOrderHandler : AbstractMessageHandler<GetProductGroupsDisplayOrderRequest>
	{
		private readonly ISaleableProductGroupProvider productGroupProvider;
		private readonly IMapper<IProductGroup, SortableProductGroupDTO> mapper;

		public GetProductGroupsDisplayOrderHandler(IMapper<IProductGroup, SortableProductGroupDTO> mapper, ISaleableProductGroupProvider productGroupProvider)
		{
			this.mapper = mapper;
			this.productGroupProvider = productGroupProvider;
		}

		public override AbstractMessage Handle(GetProductGroupsDisplayOrderRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// Select is lazy, so the provider's groups are mapped only when ToArray runs on
				// the next line, which is still inside the transaction.
				var groups = productGroupProvider.GetSortedGroupsByGroup(message.PosGroupId, true).Select(g => mapper.Map(g));
				var response = new GetProductGroupsDisplayOrderResponse { Groups = groups.ToArray() };

				// The response has already been materialized by this point, so committing first
				// does not leave any deferred work to run after the transaction.
				tx.Commit();

				return response;
			}
		}
	}
}
