/*
 * Names the follow-up actions a flow can take: nothing, changing user, or changing location.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum FlowAction
{
    /// <summary>
    /// DoNothing is first, so it is the zero value an unset field holds.
    /// </summary>
    [LocalizableDescription("ENUM_FLOW_ACTION_DO_NOTHING")]
    DoNothing,

    [LocalizableDescription("ENUM_FLOW_ACTION_CHANGE_USER")]
    ChangeUser,

    [LocalizableDescription("ENUM_FLOW_ACTION_CHANGE_LOCATION")]
    ChangeLocation
}
