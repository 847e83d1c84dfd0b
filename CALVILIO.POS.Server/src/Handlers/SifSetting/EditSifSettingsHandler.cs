/*
 * Loads one SIF settings record by id and returns it mapped to the edit DTO, leaving the stored
 * record unchanged.
 */
namespace CALVILIO.POS.Server.Handlers.SifSetting;

using Bus.SystemManagement.DTOs;
using Bus.SystemManagement.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Domain.Restaurant;

using Mappers;

public class EditSifSettingsHandler : AutoCommitMessageHandler<EditSifSettingsRequest>
{
	private readonly IMapper<SifSettings, SifSettingsForEditionDTO> mapper;
	private readonly ISifSettingsRepository repository;

	public EditSifSettingsHandler(ISifSettingsRepository repository,
		IMapper<SifSettings, SifSettingsForEditionDTO> mapper)
	{
		this.repository = repository;
		this.mapper = mapper;
	}


	protected override AbstractMessage Process(EditSifSettingsRequest request)
	{
		var entity = this.repository.FindById(request.Id);

		// The mapper alone decides which fields, including any certificate data, reach the client.
		return new EditSifSettingsResponse { Data = mapper.Map(entity) };
	}
}
