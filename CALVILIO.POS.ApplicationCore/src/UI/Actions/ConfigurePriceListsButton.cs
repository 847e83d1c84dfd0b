/*
 * Opens price-list configuration on Autoservicio terminals from either the main screen or the
 * sale-location screen. Each click path calls ConfigurePriceLists on its own view model.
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
    /// Unlike ConfigureMenuButton and GiveChangeCashControlButton, this button sets no Module name.
    /// Only the POS type list and ShowInSelectSaleLocation are set.
    /// </summary>
    [ActionButton("{46AFB238-6736-42ed-BF62-C48755AA364F}", new[] { PosType.Autoservicio }, ShowInSelectSaleLocation = true)]
    public class ConfigurePriceListsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CONFIGURE_PRICE_LIST_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ConfigureSaleCenterPriceList;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ConfigurePriceLists();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ConfigurePriceLists();
        }
    }
}
