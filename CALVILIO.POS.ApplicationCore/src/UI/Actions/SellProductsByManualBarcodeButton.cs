/*
 * Starts manual barcode entry. The caption is localized and the icon is the skin's Barcode image.
 * A main-screen click calls SellProductsByManualBarcode, while the selection-screen handler throws
 * InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SellProductsByManualBarcodeButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SELL_PRODUCTS_BY_MANUAL_BARCODE_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.Barcode;
        }

        // The call takes no arguments, so this handler passes no ticket or line state along.
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SellProductsByManualBarcode();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            // Throws InvalidOperationException, and the attribute above sets no
            // ShowInSelectSaleLocation flag.
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
