/*
 * Action that passes the selected ticket line to MainViewModel.RequestOrderedTicketLine, tagged
 * for the Manager PosType only. A click with no line selected does nothing, and a click from the
 * select-sale-location screen throws InvalidOperationException.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{E40C290C-685D-4A2F-B616-691F13500409}", PosType.Manager)]
    public class RequestOrderedTicketLineButton: ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.REQUEST_ORDERED_TICKET_LINE_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.RequestLine;

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            var selectedLine = MainViewModel.SelectedLine;
            // This guard keeps RequestOrderedTicketLine from ever receiving a null line, so the
            // view-model call always has a line to work on.
            if (selectedLine == null)
            {
                return;
            }
            MainViewModel.RequestOrderedTicketLine(selectedLine);
        }
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
