/*
 * Builds a prefilled copy of existing SIF settings for the edit form without saving anything. The
 * stored record is mapped to its edit DTO, then its identity is reset and its certificate data is
 * cleared.
 */
namespace CALVILIO.POS.Server.Handlers.SifSetting;

using Bus.SystemManagement.DTOs;
using Bus.SystemManagement.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Domain.Restaurant;
using Infrastructure.Extensions;
using Mappers;

public class DuplicateSifSettingsHandler : AutoCommitMessageHandler<DuplicateSifSettingsRequest>
{
private readonly IMapper<SifSettings, SifSettingsForEditionDTO> mapper;
private readonly ISifSettingsRepository repository;

public DuplicateSifSettingsHandler(ISifSettingsRepository repository,
IMapper<SifSettings, SifSettingsForEditionDTO> mapper)
{
this.repository = repository;
this.mapper = mapper;
}

protected override AbstractMessage Process(DuplicateSifSettingsRequest request)
{
var sifSettings = this.repository.FindById(request.Id);
var dto = this.mapper.Map(sifSettings);
// Id 0 marks the DTO as new, which SaveSifSettingsHandler treats as a request to create a fresh
// entity.
dto.Id = 0;
dto.Cif = dto.Cif.GetCopyOfText();
dto.FiscalName = dto.FiscalName.GetCopyOfText();
// The certificate file and password are not carried over, so the copy starts with an empty file
// DTO and an empty password.
dto.CertFile = new Bus.Reporting.DTOs.FileContentDTO();
dto.CertPassword = string.Empty;

return new DuplicateSifSettingsResponse { Data = dto };
}
}
