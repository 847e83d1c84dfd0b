/*
 * Answers a deletion query for a preparation order with one repository check on the request id,
 * and wraps the negated result in the response without changing any data.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders;
/// <summary>
/// A preparation order can be deleted only when no product uses it.
/// </summary>
public class CanDeletePreparationOrderHandler : AutoCommitMessageHandler<CanDeletePreparationOrderRequest> {
	private readonly IPreparationOrderRepository preparationOrderRepository;

	public CanDeletePreparationOrderHandler(IPreparationOrderRepository preparationOrderRepository) {
		this.preparationOrderRepository = preparationOrderRepository;
	}

	protected override AbstractMessage Process(CanDeletePreparationOrderRequest request) {
		// The check is negated, so a true from IsUsedInProducts gives CanBeDeleted false and a
		// false gives true.
		var canBeDeleted = !preparationOrderRepository.IsUsedInProducts(request.Id);
		return new CanDeletePreparationOrderResponse { CanBeDeleted = canBeDeleted };
	}
}
