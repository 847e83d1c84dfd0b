/*
 * Prepares an unsaved copy of a stored preparation type. The entity is loaded and mapped to the
 * edition DTO, and only that DTO is altered and returned. The stored entity is left untouched.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;

public class DuplicatePreparationTypeHandler : AutoCommitMessageHandler<DuplicatePreparationTypeRequest>
{
	private readonly IPreparationTypeRepository repository;
	private readonly IMapper<PreparationType, PreparationTypeForEditionDTO> mapper;

	public DuplicatePreparationTypeHandler(IPreparationTypeRepository repository, IMapper<PreparationType, PreparationTypeForEditionDTO> mapper)
	{
		this.repository = repository;
		this.mapper = mapper;
	}

	protected override AbstractMessage Process(DuplicatePreparationTypeRequest request)
	{
		var fromApi = repository.FindById(request.Id);
		var newPreparationType = mapper.Map(fromApi);
		// The save handler reads Id 0 as "create new", so saving this copy adds a new preparation
		// type instead of overwriting the source.
		newPreparationType.Id = 0;
		// The copy marker keeps the duplicate's name from matching the original in the
		// name-uniqueness validation.
		newPreparationType.Name = newPreparationType.Name.MarkAsCopy();
		return new DuplicatePreparationTypeResponse { Data = newPreparationType };
	}
}
