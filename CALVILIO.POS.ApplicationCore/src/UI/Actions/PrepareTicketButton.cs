/*
 * Action that sends the current ticket to preparation through MainViewModel.PrepareTicket, tagged
 * for the Manager, Table and Cashier PosType values. It sets no ShowInSelectSaleLocation flag, and
 * its select-sale-location handler throws InvalidOperationException with a message saying the
 * operation is not allowed from this screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{EF584278-F107-4548-80C2-C453C3FB9689}", PosType.Manager, PosType.Table, PosType.Cashier)]
    public class PrepareTicketButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PREPARE_TICKET_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrepareTicket;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrepareTicket();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
