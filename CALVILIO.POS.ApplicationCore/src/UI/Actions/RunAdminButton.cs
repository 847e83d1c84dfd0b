/*
 * Opens administration from either screen. The caption is the localized RUN_ADMIN_BTN text, the
 * icon comes from the current skin, and both click handlers forward to a RunAdmin method on their
 * own view model.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Tagged for the Cashier POS type only. ShowInSelectSaleLocation is set, which fits the
    /// selection-screen handler doing real work.
    /// </summary>
    [ActionButton("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}", new[] { PosType.Cashier }, ShowInSelectSaleLocation = true)]
    public class RunAdminButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.RUN_ADMIN_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.RunAdmin;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.RunAdmin();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.RunAdmin();
        }
    }
}
