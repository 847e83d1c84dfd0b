using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl;

/// <summary>
/// Checks one add-in role of a sale format being edited against the rules that saving it would
/// apply: the role's range (AddinRole.Range), its addition mode (SaleFormat.SetAddinRoles) and the
/// role names the save matches roles by. Property names are relative to the role, for example
/// "Max".
/// </summary>
public class AddinRolesValidator : IAddinRolesValidator
{
    /// <summary>
    /// addinRoleIndex must be a valid index into saleFormat.AddinRoles. Every check runs and adds
    /// its own messages, so one call can report several errors.
    /// </summary>
    public Notification Validate(SaleFormatForEditionDTO saleFormat, int addinRoleIndex)
    {
        var role = saleFormat.AddinRoles[addinRoleIndex];
        var notification = new Notification();

        ValidateName(saleFormat, role, notification);
        ValidateRange(role, notification);
        ValidateAdditionMode(saleFormat, role, notification);

        return notification;
    }

    private void ValidateName(SaleFormatForEditionDTO saleFormat, AddinRoleForEditionDTO role, Notification notification)
    {
        // Saving matches the stored roles to the edited ones by trimmed default name, so two roles
        // of the format with the same name are ambiguous. The count includes the role itself.
        if (saleFormat.AddinRoles.Count(x => x.Name.DefaultValue.Trim() == role.Name.DefaultValue.Trim()) > 1)
        {
            notification.AddMessage(nameof(role.Name), Localize.Text(Res.Msg.MSG_INVALID_ADDIN_ROLE_NAMES, saleFormat.Name.DefaultValue));
        }
    }

    private void ValidateRange(AddinRoleForEditionDTO role, Notification notification)
    {
        // The same range AddinRole.Range requires: a minimum of 0 makes the role optional, and a
        // minimum equal to the maximum requires that exact count.
        if (role.Min < 0)
        {
            notification.AddMessage(nameof(role.Min), Localize.Text(Res.Msg.MSG_ERROR_INVALID_ADDIN_ROLES_CONFIGURATION));
        }

        if (role.Max < role.Min)
        {
            notification.AddMessage(nameof(role.Max), Localize.Text(Res.Msg.MSG_ERROR_INVALID_ADDIN_ROLES_CONFIGURATION));
        }
    }

    private void ValidateAdditionMode(SaleFormatForEditionDTO saleFormat, AddinRoleForEditionDTO role, Notification notification)
    {
        if (role.AdditionMode != AddinRoleAdditionMode.UseSameAddinForAll) return;

        // The save drops roles without add-ins before the sale format checks them, so only roles
        // with add-ins count here. A role in this mode must be the only one and allow at most one
        // add-in.
        if (saleFormat.AddinRoles.Count(x => x.Addins.Any()) > 1 || role.Max > 1)
        {
            notification.AddMessage(nameof(role.AdditionMode), Localize.Text(Res.Msg.MSG_ERROR_INVALID_ADDIN_ROLES_CONFIGURATION));
        }

        // One add-in that must be chosen exactly once leaves nothing to choose.
        if (role.Addins.Length == 1 && role.Min == 1 && role.Max == 1)
        {
            notification.AddMessage(nameof(role.AdditionMode), Localize.Text(Res.Msg.MSG_PRODUCT_ADDIN_ROLE_ADDITIONAL_ADDIN_MODE_ONE_ADDIN_FOR_MAX_AND_MIN_IS_NOT_VALID));
        }
    }
}
