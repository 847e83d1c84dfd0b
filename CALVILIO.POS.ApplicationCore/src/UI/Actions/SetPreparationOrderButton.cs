/*
 * A Cashier-only button that sets the preparation order of the ticket line currently selected on
 * the main screen, passing that line to SetTicketLinePreparationOrder. The selection-screen
 * handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{A8DC8D02-3D4E-4836-81D5-6814CE1B0D9A}", new[] { PosType.Cashier })]
    public class SetPreparationOrderButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_TICKET_LINE_PREPARATION_ORDER_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SetTicketLinePreparationOrder;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // With no line selected the click does nothing, so the view model is never called with
            // null from here.
            if (MainViewModel.SelectedLine == null)
                return;
            // The selected line is the only argument the view model receives.
            MainViewModel.SetTicketLinePreparationOrder(MainViewModel.SelectedLine);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
