/*
 * Opens configuration of smart menu order communications from the main screen or the sale-location
 * screen. It forwards to ConfigureSmartMenuOrderComms on whichever view model handles the click.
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
    /// Tagged with the Delivery module and limited to Autoservicio. It is flagged for the
    /// sale-location screen, which fits the non-throwing second handler.
    /// </summary>
    [ActionButton(
        "{6CF7246B-257C-445F-9FB2-17FBE916DDEA}",
        new[] { PosType.Autoservicio },
        ShowInSelectSaleLocation = true,
        Module = "Delivery")]
    public class ConfigureSmartMenuOrderCommsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CONFIGURE_SMART_MENU_ORDER_COMMS);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ConfigureSmartMenuOrderComms;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ConfigureSmartMenuOrderComms();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ConfigureSmartMenuOrderComms();
        }
    }
}
