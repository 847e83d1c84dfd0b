/*
 * Restaurant action button that opens the system status. A click from the main view or from the
 * sale-location selection screen goes to that view model's ShowSystemStatus.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// The factory keys button types by this Id. A second class with the same Id would make the
    /// factory's type scan throw.
    /// </summary>
    [ActionButton("{63F310FF-7719-4fc1-93D3-DB06449C88B6}", PosType.Restaurant, ShowInSelectSaleLocation = true)]
    public class ShowSystemStateButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.SHOW_SYSTEM_STATE_ACTION_BTN.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.SystemStatus;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            this.MainViewModel!.ShowSystemStatus();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            this.SelectSaleLocationViewModel!.ShowSystemStatus();
        }
    }
}
