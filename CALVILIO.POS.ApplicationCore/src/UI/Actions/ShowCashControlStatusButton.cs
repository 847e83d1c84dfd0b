/*
 * A Cashier button for cash-control status that works on both screens and can switch its icon to a
 * warning variant. ShowWarning and HideWarning set a private flag and then call UpdateImage, which
 * assigns the inherited Image property from the current skin.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;


namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Module is set to CashControl in addition to the selection-screen flag.
    /// </summary>
    [ActionButton("{80EF3CF7-B923-437f-9B3B-85313A02F33A}", new[] { PosType.Cashier }, ShowInSelectSaleLocation = true, Module = "CashControl")]
    public class ShowCashControlStatusButton : ActionButton
    {
        // Starts false; only ShowWarning and HideWarning change it.
        private bool showWarning;

        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_CASH_CONTROL_STATUS_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CashControlStatus;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ShowCashControlStatus();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ShowCashControlStatus();
        }

        public void ShowWarning()
        {
            showWarning = true;
            UpdateImage();
        }

        public void HideWarning()
        {
            showWarning = false;
            UpdateImage();
        }

        // This method only assigns Image. GetImage above still returns the plain icon whatever the
        // flag is.
        private void UpdateImage()
        {
            Image = showWarning ? 
                    SkinManager.CurrentSkin.Icons.CashControlStatusWarning :
                    SkinManager.CurrentSkin.Icons.CashControlStatus;
        }
    }
}
