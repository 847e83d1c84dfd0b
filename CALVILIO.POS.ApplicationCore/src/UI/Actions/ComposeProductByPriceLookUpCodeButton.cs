/*
 * Action button that starts composing a product from a price look-up code through MainViewModel.
 * It uses the SELL_BY_PLU caption and the skin's PLU icon.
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
    [ActionButton("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion })]
    public class ComposeProductByPriceLookUpCodeButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SELL_BY_PLU_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.PLU;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ComposeProductByPriceLookUpCode();
        }

        // Throws InvalidOperationException, so selling by look-up code is refused when the click
        // comes through the sale-location selection path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
