/*
 * Lists the follow-up steps an activation or configuration flow can report back: nothing, or
 * restarting the service.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public enum ConfigureNextAction
    {
        None,
        RestartService
    }
}
