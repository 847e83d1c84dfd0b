/*
 * Gives change from cash control on Autoservicio terminals, from either the main screen or the
 * sale-location screen. Each click path calls GiveChangeFromCashControl on its own view model.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Tagged with the CashControl module. ShowInSelectSaleLocation is set, which pairs with the
    /// second handler forwarding rather than throwing.
    /// </summary>
    [ActionButton("{BF6ADBEA-FA4E-426e-9E78-39186202E3A0}", new[] { PosType.Autoservicio }, ShowInSelectSaleLocation = true, Module = "CashControl")]
    public class GiveChangeCashControlButton : ActionButton
    {
        protected override String GetText()
        {
            return Localize.Text(Res.Web.GIVE_CHANGE_CASH_CONTROL_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.GiveChangeFromCashControl;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.GiveChangeFromCashControl();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.GiveChangeFromCashControl();
        }
    }
}
