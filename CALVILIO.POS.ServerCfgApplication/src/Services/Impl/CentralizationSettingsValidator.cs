/*
 * Validates the hub connection part of server settings, collecting localized messages keyed by
 * property name instead of stopping at the first problem.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using System;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class CentralizationSettingsValidator : ICentralizationSettingsValidator
    {
        public Notification Validate(ServerSettings entity)
        {
            var notifications = new Notification();
            // Hub settings are treated as a caller error through Check.Require, not reported as a
            // validation message.
            Check.Require(entity.InstallationType != InstallationType.Hub, "La instalación debe ser de tipo HubClient o Standalone");
            // Standalone needs no hub data, so it gets an empty notification; any other type is
            // checked further.
            if (entity.InstallationType == InstallationType.Standalone)
            {
                return notifications;
            }

            // The URL format is only checked when a value is present, so the field never gets both
            // messages.
            if (string.IsNullOrEmpty(entity.HubUrl))
            {
                notifications.AddMessage(nameof(entity.HubUrl), Localize.Text(Res.Msg.MSG_HUB_SERVER_CANNOT_BE_EMPTY));
            }
            else if (!IsValidUrl(entity.HubUrl))
            {
                notifications.AddMessage(nameof(entity.HubUrl), Localize.Text(Res.Msg.MSG_HUB_URL_MUST_BE_VALID));
            }

            if (string.IsNullOrEmpty(entity.HubConnectionToken))
            {
                notifications.AddMessage(nameof(entity.HubConnectionToken), Localize.Text(Res.Msg.MSG_HUB_CONECTION_TOKEN_CANNOT_BE_EMPTY));
            }

            return notifications;
        }

        private bool IsValidUrl(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return false;
            }

            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
    }
}
