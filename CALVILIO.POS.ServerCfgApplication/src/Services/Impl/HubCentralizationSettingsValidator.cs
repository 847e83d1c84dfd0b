/*
 * Checks a hub installation's settings and returns an empty Notification when its admin HTTP port
 * is usable, or one message otherwise; settings of any other installation type fail the
 * precondition instead of being reported.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class HubCentralizationSettingsValidator : ICentralizationSettingsValidator
    {
        public Notification Validate(ServerSettings entity)
        {
            Check.Require(entity.InstallationType == InstallationType.Hub, "La instalación debe ser de tipo Hub");

            var notifications = new Notification();

            // Valid TCP port range; 0 is rejected.
            if (entity.HttpAdminPort < 1 || entity.HttpAdminPort > 65535)
            {
                // For example, a port of 70000 adds one message under the HttpAdminPort key, while
                // 443 returns an empty notification.
                notifications.AddMessage(nameof(entity.HttpAdminPort), Localize.Text(Res.Msg.MSG_HUB_PORT_MUST_BE_IN_RANGE));
            }

            return notifications;
        }
    }
}
