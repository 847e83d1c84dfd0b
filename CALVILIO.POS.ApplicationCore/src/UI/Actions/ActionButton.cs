/*
 * Base class for toolbar action buttons. Each subclass supplies its text, icon and two click
 * hooks, and is described by an ActionButtonAttribute that gives its id, the POS types it fits and
 * where it may be shown. A click goes to whichever view models were attached through
 * SetMainViewModel or SetSaleLocationModel. The main model's Changed event calls
 * OnMainViewModelChanged until the button is disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Common.System;

namespace CALVILIO.POS.ApplicationCore.UI.Actions;

public abstract class ActionButton : Button
{
    private readonly Lazy<ActionButtonAttribute> attribute;

    protected IPosMainActionButtonModel? MainViewModel { get; private set; }
    protected ISelectLocationActionButtonModel? SelectSaleLocationViewModel { get; private set; }

    protected abstract string GetText();
    protected abstract Image GetImage();
    protected abstract void OnClickWhenMainViewModelIsNotNull();
    protected abstract void OnClickWhenSelectSaleLocationModelIsNotNull();
    
    protected ActionButton()
    {
        // The attribute is read only on first use of ActionId or PosTypes. GetType() returns the
        // concrete subclass, so the subclass's attribute is found, not one on this base.
        attribute = new Lazy<ActionButtonAttribute>(() => GetAttribute(GetType()));

        Style = ButtonStyle.Configurable;
        Image = GetImage();
        Text = GetText();
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);

        // The two checks are independent. If both models are attached, both hooks run with the
        // main one first. If neither is attached, only the base Click event fires.
        if (MainViewModel != null)
        {
            OnClickWhenMainViewModelIsNotNull();
        }

        if (SelectSaleLocationViewModel != null)
        {
            OnClickWhenSelectSaleLocationModelIsNotNull();
        }
    }

    public virtual Guid ActionId => attribute.Value.Id;

    public virtual PosType[] PosTypes => attribute.Value.PosTypes;
    
    /// <summary>
    /// Decides whether a button type can be offered for a given POS type and visibility. The
    /// attribute must list that visibility, and its POS types must include the requested one. For
    /// example, a button marked only Computer is rejected for TouchScreen unless USE_TABLET_AS_PC
    /// holds any non-empty value, which adds Computer to the accepted set.
    /// </summary>
    public static bool IsConfigurable(Type buttonType, PosType posType, ActionButtonVisibility visibility)
    {
        var attribute = GetAttribute(buttonType);

        if (!attribute.Visibility.Any(x => x == visibility))
        {
            return false;
        }

        var posTypes = new List<PosType>
        {
            posType
        };

        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("USE_TABLET_AS_PC")) && posType == PosType.TouchScreen)
        {
            posTypes.Add(PosType.Computer);
        }

        return attribute.PosTypes.Intersect(posTypes).Any();
    }
    
    /// <summary>
    /// Gets this button's icon under another skin by loading that skin and calling GetImage.
    /// Reloading the previously selected skin is tied to leaving the using block.
    /// </summary>
    public System.Drawing.Image GetSkinImage(string skinName)
    {
        var originalSkin = SkinManager.GetSelectedSkinName();
        using (new DisposableAction(() => SkinManager.LoadSkin(originalSkin)))
        {
            SkinManager.LoadSkin(skinName);
            return GetImage();
        }
    }

    protected virtual void OnMainViewModelChanged()
    {
    }

    private static ActionButtonAttribute GetAttribute(Type buttonType)
    {
        // First throws when the type has no ActionButtonAttribute, so every concrete button must
        // be marked with one. Attributes declared on base types are not searched.
        return buttonType.GetCustomAttributes(typeof(ActionButtonAttribute), false).Cast<ActionButtonAttribute>().First();
    }

    public void SetMainViewModel(IPosMainActionButtonModel model)
    {
        MainViewModel = model;
        MainViewModel.Changed += OnMainViewModelChanged;
        // Calling the hook right after subscribing brings text and icon in line with the model's
        // current state, without waiting for the first change.
        OnMainViewModelChanged();
    }

    public void SetSaleLocationModel(ISelectLocationActionButtonModel model)
    {
        SelectSaleLocationViewModel = model;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && MainViewModel != null)
        {
            // Unsubscribing stops the model's event from keeping a reference to this disposed
            // button.
            MainViewModel.Changed -= OnMainViewModelChanged;
        }

        base.Dispose(disposing);
    }
}
