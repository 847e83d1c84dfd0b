/*
 * Action that prints a partial balance, tagged for the Manager, Table and Cashier PosType values
 * and for the select-sale-location screen. Each click handler forwards to a PrintPartialBalance
 * method, one on MainViewModel and one on SelectSaleLocationViewModel, so the report can be
 * printed from either screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}", PosType.Manager, PosType.Table, PosType.Cashier, ShowInSelectSaleLocation = true)]
    public class PrintPartialBalanceButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PRINT_PARTIAL_BALANCE_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrintPartialBalance;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrintPartialBalance();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.PrintPartialBalance();
    }
}
