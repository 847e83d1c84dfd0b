/*
 * Action that registers incoming cash, tagged for the Manager, Cashier and Table PosType values
 * and for the select-sale-location screen. Each click handler forwards to
 * RegisterInputCashTransaction on MainViewModel or on SelectSaleLocationViewModel. Its tags match
 * those of the outgoing-cash action, so the two appear in the same places.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}", PosType.Manager, PosType.Cashier, PosType.Table, ShowInSelectSaleLocation = true)]
    public class RegisterInputCashTransactionButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.REGISTER_INPUT_CASH_TRANSACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.RegisterInputCashTransaction;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.RegisterInputCashTransaction();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.RegisterInputCashTransaction();
    }
}
