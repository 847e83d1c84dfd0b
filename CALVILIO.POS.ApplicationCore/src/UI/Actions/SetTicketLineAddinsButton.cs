/*
 * A Cashier-only button that edits the add-ins of the selected ticket line. It reads SelectedLine
 * from the main view model and passes it to SetTicketLineAddins. The selection-screen handler
 * throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;


namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{4C9F8A93-76D2-4330-8E4C-7696FB8260C3}", new[] { PosType.Cashier })]
    public class SetTicketLineAddinsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_TICKET_LINE_ADDINS_ACTION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ComposeProduct;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // Copying SelectedLine into a local means the null check and the call below use the
            // same line.
            TicketLineDTO line = MainViewModel.SelectedLine;
            // With nothing selected, the click is silently ignored.
            if (line == null)
                return;
            MainViewModel.SetTicketLineAddins(line);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
