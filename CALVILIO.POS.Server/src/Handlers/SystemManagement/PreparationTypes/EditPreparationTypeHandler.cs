/*
 * Loads one stored preparation type by Id and returns it mapped to the edition DTO that an edit
 * form works on. Nothing is written.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;
public class EditPreparationTypeHandler : AutoCommitMessageHandler<EditPreparationTypeRequest> {
	private readonly IPreparationTypeRepository repository;
	private readonly IMapper<PreparationType, PreparationTypeForEditionDTO> mapper;

	public EditPreparationTypeHandler(IPreparationTypeRepository repository, IMapper<PreparationType, PreparationTypeForEditionDTO> mapper) {
		this.repository = repository;
		this.mapper = mapper;
	}

	protected override AbstractMessage Process(EditPreparationTypeRequest request) {
		// The entity is found by the request's Id and mapped unchanged. The response's Data is
		// exactly the mapper's result.
		var preparationType = repository.FindById(request.Id);
		return new EditPreparationTypeResponse {
			Data = mapper.Map(preparationType)
		};
	}
}
