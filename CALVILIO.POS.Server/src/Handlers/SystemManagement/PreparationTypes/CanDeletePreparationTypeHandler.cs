/*
 * Answers whether a preparation type may be deleted by checking the two places that refer to it:
 * the kitchen printers of each POS, and products. Only a yes/no flag is returned and nothing is
 * changed.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;

public class CanDeletePreparationTypeHandler : AutoCommitMessageHandler<CanDeletePreparationTypeRequest> {
	private readonly IPosRepository posRepository;
	private readonly IPreparationTypeRepository preparationTypeRepository;

	public CanDeletePreparationTypeHandler(IPosRepository posRepository,
		IPreparationTypeRepository preparationTypeRepository) {
		this.posRepository = posRepository;
		this.preparationTypeRepository = preparationTypeRepository;
	}

	protected override AbstractMessage Process(CanDeletePreparationTypeRequest request) {
		var response = new CanDeletePreparationTypeResponse();

		// Both checks must be false for deletion to be allowed. Because of &&, the product query
		// is skipped when a printer already uses the type.
		response.CanBeDeleted = !IsUsedByPrinted(request.Id) && !IsUsedByProduct(request.Id);

		return response;
	}

	private bool IsUsedByProduct(int preparationTypeId) {
		return preparationTypeRepository.IsUsedInProducts(preparationTypeId);
	}

	private bool IsUsedByPrinted(int preparationTypeId) {
		// Loads every POS and flattens POS → kitchen printers → preparation types, then matches by
		// Id in memory. One printer listing the type is enough.
		return posRepository.FindAll().SelectMany(x => x.KitchenPrinters).SelectMany(x => x.PreparationTypes).Any(x => x.Id == preparationTypeId);
	}
}
