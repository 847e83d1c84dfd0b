/*
 * Action that prints the last invoice through MainViewModel.PrintLastInvoice, tagged for the
 * Manager PosType only and drawn with the PrintLastClosedTicket icon. No ShowInSelectSaleLocation
 * flag is set, and the select-sale-location handler throws InvalidOperationException with a
 * message saying the operation is not allowed from this screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{0613E5B0-B628-45d3-8EF4-54D214388CD9}", PosType.Manager)]
    public class PrintLastInvoiceButton: ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PRINT_LAST_INVOICE_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrintLastClosedTicket;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrintLastInvoice();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
