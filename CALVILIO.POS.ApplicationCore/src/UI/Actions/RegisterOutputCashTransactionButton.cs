/*
 * Action that registers outgoing cash, tagged for the Manager, Cashier and Table PosType values
 * and for the select-sale-location screen. Each click handler forwards to
 * RegisterOutputCashTransaction on MainViewModel or on SelectSaleLocationViewModel. Its tags match
 * those of the incoming-cash action, so the two appear in the same places.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}", PosType.Manager, PosType.Cashier, PosType.Table, ShowInSelectSaleLocation = true)]
    public class RegisterOutputCashTransactionButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.REGISTER_OUTPUT_CASH_TRANSACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.RegisterOutputCashTransaction;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.RegisterOutputCashTransaction();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.RegisterOutputCashTransaction();
    }
}
