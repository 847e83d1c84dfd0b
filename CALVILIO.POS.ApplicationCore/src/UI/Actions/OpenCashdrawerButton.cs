/*
 * Action that opens the cash drawer, tagged for the Manager, Table and Cashier PosType values and
 * for the select-sale-location screen. Both click handlers forward to an OpenCashdrawer method,
 * one on MainViewModel and one on SelectSaleLocationViewModel, so the drawer can be opened from
 * either screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{AC1F78D0-76D5-47af-9192-D4691EBFB944}", PosType.Manager, PosType.Table, PosType.Cashier, ShowInSelectSaleLocation = true)]
    public class OpenCashdrawerButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.OPEN_CASH_DRAWER_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.OpenCashDrawer;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.OpenCashdrawer();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.OpenCashdrawer();
    }
}
