/*
 * Action button for the Restaurant, JunketPhone and Retail POS types that shows the current
 * ticket's payments. It works only from the main view.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{345E638C-0587-40A4-8183-FC396F52BA66}", PosType.Restaurant, PosType.JunketPhone, PosType.Retail)]
    public class ShowTicketPaymentsButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.SHOW_TICKET_PREPAYMENTS_BUTTON.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.ShowPayments;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            this.MainViewModel!.ShowTicketPayments();
        }

        /// <summary>
        /// Any click reaching this handler from the sale-location selection screen raises
        /// InvalidOperationException.
        /// </summary>
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
