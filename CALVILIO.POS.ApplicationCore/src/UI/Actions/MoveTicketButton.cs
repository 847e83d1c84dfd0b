/*
 * Action that moves the current ticket by calling MainViewModel.MoveTicket, tagged for the
 * Manager, Table and Cashier PosType values. Because ShowInSelectSaleLocation is not set, the
 * select-sale-location handler is not meant to run, and it throws InvalidOperationException if it
 * does.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}", PosType.Manager, PosType.Table, PosType.Cashier)]
    public class MoveTicketButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.MOVE_TICKET_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.MoveTicket;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.MoveTicket();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
