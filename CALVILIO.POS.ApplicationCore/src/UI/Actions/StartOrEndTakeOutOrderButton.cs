/*
 * A single toggle button starts or ends a phone take-out order on the current ticket. Its initial
 * text and icon are the "start" variants, and OnMainViewModelChanged switches them to match
 * whether the ticket has a phone order. It needs the Delivery module and is set not to appear in
 * sale-location selection.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{2CE80FB1-CD8B-431D-8046-84B0D00598D7}", PosType.Restaurant, PosType.JunketPhone, ShowInSelectSaleLocation = false, Module = "Delivery")]
    public class StartOrEndTakeOutOrderButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.START_TAKEOUT_ORDER_BTN.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.StartTakeOutOrder;
        }

        /// <summary>
        /// One button toggles: a ticket with a phone order ends it, otherwise (or with no ticket)
        /// starts one.
        /// </summary>
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // The comparison with true is needed because the null-conditional access yields a
            // nullable bool, and a missing ticket counts as false.
            if (this.MainViewModel!.Ticket?.HasPhoneOrder == true)
            {
                this.MainViewModel!.EndTakeOutOrder();
            }
            else
            {
                this.MainViewModel!.StartTakeOutOrder();
            }
        }

        /// <summary>
        /// Left empty, so a click from sale-location selection does nothing.
        /// </summary>
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
        }

        /// <summary>
        /// With no view model or no ticket, this returns early and the previous image and text stay
        /// as they were.
        /// </summary>
        protected override void OnMainViewModelChanged()
        {
            if (MainViewModel is null || MainViewModel.Ticket is null)
            {
                return;
            }

            if (MainViewModel.Ticket.HasPhoneOrder)
            {
                Image = SkinnableControls.SkinManager.CurrentSkin.Icons.EndTakeOutOrder;
                Text = Res.Web.END_TAKEOUT_ORDER_BTN.Localize();
            }
            else
            {
                Image = SkinnableControls.SkinManager.CurrentSkin.Icons.StartTakeOutOrder;
                Text = Res.Web.START_TAKEOUT_ORDER_BTN.Localize();
            }
        }
    }
}
