/*
 * Action that prints the total balance, tagged for the Manager, Table and Cashier PosType values
 * and for the select-sale-location screen. Each click handler forwards to a PrintTotalBalance
 * method, one on MainViewModel and one on SelectSaleLocationViewModel, so both screens can trigger
 * the same report.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}", PosType.Manager, PosType.Table, PosType.Cashier, ShowInSelectSaleLocation = true)]
    public class PrintTotalBalanceButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PRINT_TOTAL_BALANCE_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrintTotalBalance;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrintTotalBalance();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.PrintTotalBalance();
    }
}
