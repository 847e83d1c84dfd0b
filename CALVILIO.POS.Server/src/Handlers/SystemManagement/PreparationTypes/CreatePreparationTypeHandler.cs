/*
 * Builds a blank preparation type for a "new" form. A fresh PreparationType is mapped to the
 * edition DTO and returned, so its defaults come from the domain constructor and the mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;
public class CreatePreparationTypeHandler : AutoCommitMessageHandler<CreatePreparationTypeRequest> {
	private readonly IMapper<PreparationType, PreparationTypeForEditionDTO> mapper;

	public CreatePreparationTypeHandler(IMapper<PreparationType, PreparationTypeForEditionDTO> mapper) {
		this.mapper = mapper;
	}

	protected override AbstractMessage Process(CreatePreparationTypeRequest request) {
		// The entity is never given to a repository. It exists only so the DTO can be produced.
		PreparationTypeForEditionDTO dto = mapper.Map(new PreparationType());
		return new CreatePreparationTypeResponse { Data = dto };
	}
}
