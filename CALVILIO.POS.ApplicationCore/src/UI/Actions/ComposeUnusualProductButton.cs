/*
 * Action button that forwards clicks to MainViewModel.ComposeUnusualProduct. It shows the skin's
 * AddUnusualProduct icon on the Autoservicio, Tactil and Administracion POS types.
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
    [ActionButton("{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion })]
    public class ComposeUnusualProductButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.COMPOSE_UNUSUAL_PRODUCT_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.AddUnusualProduct;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ComposeUnusualProduct();
        }

        // Throws InvalidOperationException, so this product can only be composed through the main
        // view model path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
