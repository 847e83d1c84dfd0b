/*
 * Lists all preparation types as list DTOs. Each entity returned by FindAll is projected through
 * the list mapper into one DTO, and the result is returned as an array. An empty repository gives
 * an empty array.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationTypes;

public class GetAllPreparationTypesHandler : AutoCommitMessageHandler<GetAllPreparationTypesRequest> {
	private readonly IPreparationTypeRepository repository;
	private readonly IMapper<PreparationType, PreparationTypeInListDTO> mapper;

	public GetAllPreparationTypesHandler(IPreparationTypeRepository repository, IMapper<PreparationType, PreparationTypeInListDTO> mapper) {
		this.repository = repository;
		this.mapper = mapper;
	}

	protected override AbstractMessage Process(GetAllPreparationTypesRequest request) {
		// Select is lazy: no mapping runs until ToArray on the next line materialises the sequence
		// within this call.
		IEnumerable<PreparationTypeInListDTO> dtos = repository.FindAll().Select(preparationType => mapper.Map(preparationType));
		return new GetAllPreparationTypesResponse { All = dtos.ToArray() };
	}
}
