/*
 * Toolbar action that invites the currently selected ticket line, tagged for the Manager PosType
 * only. A click with no line selected does nothing, and a click from the select-sale-location
 * screen throws InvalidOperationException.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{FF2C06C1-6219-4455-872A-3D0AF324D84E}", PosType.Manager)]
    public class InviteTicketLineButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.INVITE_TICKET_LINE_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.InviteTicketLine;

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            var selectedLine = MainViewModel.SelectedLine;
            // A null selection makes the click a quiet no-op, so MainViewModel.InviteTicketLine is
            // only ever called with an actual line.
            if (selectedLine == null)
            {
                return;
            }
            MainViewModel.InviteTicketLine(selectedLine);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
