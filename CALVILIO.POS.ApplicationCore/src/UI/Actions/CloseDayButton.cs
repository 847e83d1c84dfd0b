/*
 * Closes the day from either the main sale screen or the sale-location selection screen. Each
 * click path calls CloseDay on its own view model.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// ShowInSelectSaleLocation is set here, and the second handler forwards the click instead of
    /// throwing. Both are needed for the button to work on that screen.
    /// </summary>
    [ActionButton("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion }, ShowInSelectSaleLocation = true)]
    public class CloseDayButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CLOSE_DAY_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CloseDay;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CloseDay();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.CloseDay();
        }
    }
}
