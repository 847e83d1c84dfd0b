/*
 * Action button for the main sales screen that adds notes to the selected ticket line. When that
 * line is a menu header, it opens menu editing instead. Its text and icon follow the selected line
 * through OnMainViewModelChanged, and it refuses to act from the sale-location screen.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions;

/// <summary>
/// The attribute lists only Computer. IsConfigurable can still allow it on touch screens when
/// USE_TABLET_AS_PC is set.
/// </summary>
[ActionButton("{70CA4472-2B93-4152-8A51-0E7855B7460B}", PosType.Computer)]
public class AddTicketLineNotesButton : ActionButton
{
    protected override string GetText()
    {
        return Localize.Text(Res.Web.ADD_LINE_NOTE_ACTION_BTN);
    }

    protected override Image GetImage()
    {
        return SkinManager.CurrentSkin.Icons.AddTicketLineNote;
    }

    protected override void OnClickWhenMainViewModelIsNotNull()
    {
        var selectedTicketLine = MainViewModel!.SelectedLine;
        // With no line selected, the click does nothing.
        if (selectedTicketLine == null)
        {
            return;
        }

        if (IsMenuLine(selectedTicketLine))
        {
            MainViewModel.EditMenu(selectedTicketLine);
        }
        else
        {
            MainViewModel.AddTicketLineNotes(selectedTicketLine);
        }
    }

    protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
    {
        // Any click while a sale-location model is attached ends in this exception instead of an
        // action.
        throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }

    private bool IsMenuLine(TicketLineDTO line)
    {
        // A line counts as a menu when its sold product type is MenuHeader. The click handler and
        // the label refresh both use this one test, so the action and the caption always agree.
        return line.Product.Type == SoldProductType.MenuHeader;
    }

    protected override void OnMainViewModelChanged()
    {
        var selectedTicketLine = MainViewModel!.SelectedLine;
        if (selectedTicketLine == null)
        {
            // With no selection, the button falls back to the add-note text and icon, the same as
            // the GetText and GetImage defaults.
            Text = Localize.Text(Res.Web.ADD_LINE_NOTE_ACTION_BTN);
            Image = SkinManager.CurrentSkin.Icons.AddTicketLineNote;
            return;
        }

        if (IsMenuLine(selectedTicketLine))
        {
            Text = Localize.Text(Res.Web.EDIT_MENU_ACTION_BTN);
            Image = SkinManager.CurrentSkin.Icons.EditMenu;
        }
        else
        {
            Text = Localize.Text(Res.Web.ADD_LINE_NOTE_ACTION_BTN);
            Image = SkinManager.CurrentSkin.Icons.AddTicketLineNote;
        }
    }
}
