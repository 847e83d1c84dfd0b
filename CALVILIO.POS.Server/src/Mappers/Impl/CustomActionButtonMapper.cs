/*
 * Builds a custom action button's definition, with its images encoded as Base64 and the views
 * where it shows chosen by its action type.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Display;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CustomActionButtonMapper: IMapper<CustomActionButton, ActionButtonDefinitionDTO>
{
    /// <summary>
    /// A missing light or dark image becomes an empty string. PosTypes always lists every PosType
    /// value.
    /// </summary>
    public ActionButtonDefinitionDTO Map(CustomActionButton source)
    {
        return new ActionButtonDefinitionDTO
        {
            ActionId = source.ActionId,
            LightImageAsBase64 = source.LightImage == null ? string.Empty : Convert.ToBase64String(source.LightImage),
            DarkImageAsBase64 = source.DarkImage == null ? string.Empty : Convert.ToBase64String(source.DarkImage),
            PosTypes = (PosType[]) Enum.GetValues(typeof(PosType)),
            Visibility = GetVisibility(source),
            Text = source.Text
        };
    }

    /// <summary>
    /// External actions show in both the main view and the select-location view. Every other action
    /// type shows only in the main view.
    /// </summary>
    private static ActionButtonVisibility[] GetVisibility(CustomActionButton source)
    {
        if (source.ActionType == CustomActionType.External)
            return new[] {ActionButtonVisibility.MainView, ActionButtonVisibility.SelectLocationView};
        return new[] {ActionButtonVisibility.MainView};
    }
}
