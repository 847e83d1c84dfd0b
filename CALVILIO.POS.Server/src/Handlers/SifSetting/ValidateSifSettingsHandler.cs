/*
 * Checks SIF settings from the edit form and returns each problem as a notification message keyed
 * by form property, without changing stored data. The checks run in sequence: fiscal name present,
 * CIF present and a valid Spanish id, no other record sharing the CIF or fiscal name, and a
 * certificate file present.
 */
namespace CALVILIO.POS.Server.Handlers.SifSetting;

using System;
using System.Collections.Generic;
using System.Linq;
using Bus.SystemManagement.DTOs;
using Bus.SystemManagement.Messages;
using POS.Common.Documents;
using POS.Common.Localization;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;

public class ValidateSifSettingsHandler : AutoCommitMessageHandler<ValidateSifSettingsRequest>
{
private readonly ISifSettingsRepository sifSettingsRepository;
public ValidateSifSettingsHandler(ISifSettingsRepository sifSettingsRepository)
{
this.sifSettingsRepository = sifSettingsRepository;
}

protected override AbstractMessage Process(ValidateSifSettingsRequest request)
{
// Every failing check adds to this list instead of stopping early, so the client can show all
// errors at once. An empty list means the settings passed.
var messages = new List<NotificationMessageDTO>();
var settings = request.Data;

if (string.IsNullOrEmpty(settings.FiscalName))
{
messages.Add(new NotificationMessageDTO
{
PropertyName = "FiscalName",
MessageText = Localize.Text(POS.Common.Localization.Res.Msg.MSG_VERIFACTU_FISCAL_NAME_CANNOT_BE_EMPTY)
});
}

if (string.IsNullOrEmpty(settings.Cif) || !SpanishIdValidator.IsValidSpanishId(settings.Cif))
{
messages.Add(new NotificationMessageDTO
{
PropertyName = "Cif",
MessageText = Localize.Text(POS.Common.Localization.Res.Msg.MSG_VERIFACTU_INVALID_CIF)
});
}

// Upper-cased and trimmed for the duplicate check. The null-conditional keeps a missing CIF or
// name from throwing at this point.
var cif = settings.Cif?.ToUpper().Trim();
var fiscalName = settings.FiscalName?.ToUpper().Trim();
// Stored values are only upper-cased, not trimmed. A record is skipped when its Id equals the one
// being validated, so editing a record never clashes with itself. Example: input ' B1 ' becomes
// 'B1' and matches stored 'b1'.
if (this.sifSettingsRepository.GetAll().Any(x => (x.Cif.ToUpper().Equals(cif) ||
x.FiscalName.ToUpper().Equals(fiscalName)) && x.Id != settings.Id))
{
messages.Add(new NotificationMessageDTO
{
PropertyName = "Cif",
MessageText = Localize.Text(POS.Common.Localization.Res.Msg
.MSG_VERIFACTU_DUPLICATED_CIF_OR_FISCAL_NAME)
});
// The same message goes on both fields because the check does not record which one collided.
messages.Add(new NotificationMessageDTO
{
PropertyName = "FiscalName",
MessageText = Localize.Text(POS.Common.Localization.Res.Msg
.MSG_VERIFACTU_DUPLICATED_CIF_OR_FISCAL_NAME)
});
}

// Both a file name and non-empty content are required.
if (string.IsNullOrEmpty(settings.CertFile.FileName) || settings.CertFile.Data.Length == 0)
{
messages.Add(new NotificationMessageDTO
{
PropertyName = "CertFile.FileName",
MessageText = Localize.Text(POS.Common.Localization.Res.Msg.MSG_VERIFACTU_CERT_FILE_CANNOT_BE_EMPTY)
});
}

return new ValidateSifSettingsResponse
{
Notification = new NotificationDTO
{
Messages = messages.ToArray()
}
};
}
}
