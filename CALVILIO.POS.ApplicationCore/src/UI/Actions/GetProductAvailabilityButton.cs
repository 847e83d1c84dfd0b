/*
 * Action button for checking product availability on the Administracion and Tactil POS types. It
 * shows a localized caption and the skin's ProductAvailability icon.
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
    [ActionButton("{9B57AA77-7E1D-48AF-9208-053E6FD4BABD}", new[] { PosType.Administracion, PosType.Tactil })]
    public class GetProductAvailabilityButton : ActionButton
    {
        // Text and icon are fixed here, because no OnMainViewModelChanged override updates them.
        protected override String GetText()
        {
            return Localize.Text(Res.Web.GET_PRODUCT_AVAILABILITY_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ProductAvailability;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
        }
    }
}
