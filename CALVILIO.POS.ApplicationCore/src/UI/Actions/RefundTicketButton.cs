/*
 * Action that starts a refund of a ticket through MainViewModel.RefundTicket, tagged for the
 * Manager PosType only. It sets no ShowInSelectSaleLocation flag, and its select-sale-location
 * handler throws InvalidOperationException with a message saying the operation is not allowed from
 * this screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{317AB574-FDD6-4a3c-B05F-2FF524A0DD97}", PosType.Manager)]
    public class RefundTicketButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.CREATE_REFUND_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.RefundTicket;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.RefundTicket();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
