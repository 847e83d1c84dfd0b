/*
 * Action button for switching the search screen to text mode. It is listed for the Administracion
 * and Autoservicio POS types and shows a localized caption with the skin's SearchTextMode icon.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{9BC84CE2-FCD8-482B-A1C0-9D0772DE139B}", new[] { PosType.Administracion, PosType.Autoservicio })]
    public class ChangeSearchScreenModeButton : ActionButton
    {
        // The class does not override OnMainViewModelChanged, so the caption and icon stay as
        // these two methods return them.
        protected override String GetText()
        {
            return Localize.Text(Res.Web.CHANGE_SEARCH_MODE_BY_TEXT_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SearchTextMode;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
        }
    }
}
