/*
 * Action that registers an attendance clocking, tagged with Module "Attendance", the Manager
 * PosType and the select-sale-location screen. Each click handler forwards to a RegisterClocking
 * method, one on MainViewModel and one on SelectSaleLocationViewModel, so clocking can be recorded
 * from either screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{

    [ActionButton("{04F99D74-8CE1-4825-9730-8AC526C43045}", PosType.Manager, ShowInSelectSaleLocation = true,
        Module = "Attendance")]
    public class RegisterClockingButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.REGISTER_CLOCKING_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.Attendance;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.RegisterClocking();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.RegisterClocking();
    }
}
