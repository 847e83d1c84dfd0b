/*
 * A Cashier-only button that assigns the creator of the selected ticket line, using the skin's
 * SetTicketLineCreator icon and a localized caption. A click on the selection screen throws
 * InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;


namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{8E699A70-0F23-4228-A9C1-4B7C786FB9D4}", new[] { PosType.Cashier })]
    public class SetTicketLineCreatorButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_TICKET_LINE_CREATOR_ACTION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SetTicketLineCreator;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // Reading SelectedLine once into a local keeps the checked value and the passed value
            // identical.
            TicketLineDTO line = MainViewModel.SelectedLine;
            // Without a selected line the handler returns quietly, and SetTicketLineCreator is not
            // called.
            if (line == null)
                return;
            MainViewModel.SetTicketLineCreator(line);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
