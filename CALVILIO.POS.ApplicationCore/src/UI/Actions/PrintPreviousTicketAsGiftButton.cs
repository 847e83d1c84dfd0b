/*
 * Action that prints the previous ticket as a gift ticket through
 * MainViewModel.PrintPreviousTicketAsGift. It is tagged for the Manager and Cashier PosType values
 * but not Table. It is not offered on the select-sale-location screen, and its handler there
 * throws InvalidOperationException.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{CF7EDD5A-C072-425A-BA50-DA59A8CF0FD5}", PosType.Manager, PosType.Cashier)]
    public class PrintPreviousTicketAsGiftButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PRINT_PREVIOUS_GIFT_TICKET_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.TicketGift;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrintPreviousTicketAsGift();
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
