/*
 * Action button that forwards clicks to MainViewModel.CompleteMenu. It is available on the
 * Autoservicio, Administracion and Tactil POS types and uses the skin's CompleteMenu icon.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{D007E3C7-3E65-4ADF-940C-E0E3C2881841}", new[] { PosType.Autoservicio, PosType.Administracion, PosType.Tactil })]
    public class CompleteMenuButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.COMPLETE_MENU_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CompleteMenu;
        }

        // This is the only click path that calls into a view model, and the attribute sets no
        // ShowInSelectSaleLocation flag.
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CompleteMenu();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
        }
    }
}
