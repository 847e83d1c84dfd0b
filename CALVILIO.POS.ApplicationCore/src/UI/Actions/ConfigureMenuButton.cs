/*
 * Opens menu configuration from either the main screen or the sale-location selection screen. Each
 * click path calls ConfigureMenu on its matching view model.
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
    /// Tagged with the SaleFormats module and limited to Autoservicio. The ShowInSelectSaleLocation
    /// flag matches the second handler, which forwards the click rather than throwing.
    /// </summary>
    [ActionButton("{1F5528BB-250B-4BDB-93E5-0A9F5F3DD6C9}", new[] { PosType.Autoservicio }, ShowInSelectSaleLocation = true, Module = "SaleFormats")]
    public class ConfigureMenuButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CONFIGURE_MENU_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ConfigureMenu;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ConfigureMenu();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ConfigureMenu();
        }
    }
}
