/*
 * A Cashier-only button that calls SelectSaleCenter on the main view model. Its caption reuses the
 * SELECT_SALE_LOCATION_BTN resource, and its icon is the skin's SelectSaleLocation image.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{6BD07A93-79F9-4d78-A82B-1A6009543E79}", new[] { PosType.Cashier }) ]
    public class SelectSaleCenterButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SELECT_SALE_LOCATION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SelectSaleLocation;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SelectSaleCenter();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            // The attribute sets no ShowInSelectSaleLocation flag, and a click on the selection
            // screen throws instead of acting.
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
