/*
 * Action that prints a copy of the current ticket through MainViewModel.PrintTicketCopy, tagged
 * for the Manager, Table and Cashier PosType values, with PRINT_TICKET_BTN as its label resource.
 * The select-sale-location handler throws InvalidOperationException, which matches the absent
 * ShowInSelectSaleLocation flag.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}", PosType.Manager, PosType.Table, PosType.Cashier)]
    public class PrintTicketCopyButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PRINT_TICKET_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrintTicket;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrintTicketCopy();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
