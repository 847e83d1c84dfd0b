/*
 * Action that hands reservation management to MainViewModel.ManageOnlineReservation. It is tagged
 * with Module "OnlineReservations" and the Manager, Table and Cashier PosType values. It does not
 * set ShowInSelectSaleLocation, and its select-sale-location handler throws
 * InvalidOperationException with a message saying the operation is not allowed from this screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{B2F5FA79-FFB0-4049-8745-38CFB4865FDA}", PosType.Manager, PosType.Table, PosType.Cashier,
        Module = "OnlineReservations")]
    public class ManageOnlineReservationButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.ONLINE_RESERVATION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.OnlineReservation;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.ManageOnlineReservation();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
