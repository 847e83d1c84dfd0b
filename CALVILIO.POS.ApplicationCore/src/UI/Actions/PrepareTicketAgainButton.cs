/*
 * Action that sends the current ticket to preparation again through
 * MainViewModel.PrepareTicketAgain, tagged for the Manager, Table and Cashier PosType values. It
 * works on the main view only: it lacks ShowInSelectSaleLocation, and its select-sale-location
 * handler throws InvalidOperationException.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{DEC524DA-56FE-4b86-815F-2C75B1BB9CBD}", PosType.Manager, PosType.Table, PosType.Cashier)]
    public class PrepareTicketAgainButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PREPARE_TICKET_AGAIN_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrepareTicketAgain;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrepareTicketAgain();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
