/*
 * Action that minimizes the window, tagged for the Manager PosType and, through
 * ShowInSelectSaleLocation, for the select-sale-location screen as well. Each click handler
 * forwards to a MinimizeScreen method, one on MainViewModel and one on
 * SelectSaleLocationViewModel, so the action behaves the same on either screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}", PosType.Manager, ShowInSelectSaleLocation = true)]
    public class MinimizeScreenButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.MINIMIZE_WINDOW_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.MinimizeScreen;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.MinimizeScreen();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.MinimizeScreen();
    }
}
