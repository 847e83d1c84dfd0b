/*
 * Lists every SIF settings record as list-row DTOs for display.
 */
namespace CALVILIO.POS.Server.Handlers.SifSetting;

using System.Linq;
using Bus.SystemManagement.DTOs;
using Bus.SystemManagement.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Domain.Restaurant;

using Mappers;

public class GetAllSifSettingsHandler : AutoCommitMessageHandler<GetAllSifSettingsRequest>
{
private readonly IMapper<SifSettings, SifSettingsInListDTO> mapper;
private readonly ISifSettingsRepository sifSettingsRepository;

public GetAllSifSettingsHandler(IMapper<SifSettings, SifSettingsInListDTO> mapper,
ISifSettingsRepository sifSettingsRepository)
{
this.mapper = mapper;
this.sifSettingsRepository = sifSettingsRepository;
}

protected override AbstractMessage Process(GetAllSifSettingsRequest request)
{
// mapper.Map is passed to Select as a method group. ToArray runs the mapping at once, so the
// response holds built DTOs rather than a deferred query.
var all = sifSettingsRepository.GetAll().Select(mapper.Map).ToArray();

return new GetAllSifSettingsResponse { All = all };
}
}
