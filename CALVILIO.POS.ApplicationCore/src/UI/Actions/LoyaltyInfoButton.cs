/*
 * Toggle action that adds loyalty information to the current ticket or removes it, depending on
 * whether the ticket already carries some. The click handler and OnMainViewModelChanged test the
 * same condition, so the label and icon name the action a click would take. It is tagged with
 * Module "IntegrationServices" and the Manager, Table and Cashier PosType values.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{170826AA-CC6A-4A8B-B41B-BFBE35B425E5}", PosType.Manager, PosType.Table, PosType.Cashier,
     Module = "IntegrationServices")]
    public class LoyaltyInfoButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.ADD_LOYALTY_INFO_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.AddLoyaltyInfo;

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // A null ticket counts as having no loyalty info, so the click falls through to
            // AddLoyaltyInfo.
            if (MainViewModel.Ticket != null && MainViewModel.Ticket.HasLoyaltyInfo) MainViewModel.RemoveLoyaltyInfo();
            else MainViewModel.AddLoyaltyInfo();
        }

        protected override void OnMainViewModelChanged()
        {
            // This is the same test the click handler uses; keep the two in step or the label will
            // name the wrong action.
            var hasLoyaltyInfo = MainViewModel.Ticket != null && MainViewModel.Ticket.HasLoyaltyInfo;
            Text = hasLoyaltyInfo ? Localize.Text(Res.Web.REMOVE_LOYALTY_INFO_ACTION_BTN) : Localize.Text(Res.Web.ADD_LOYALTY_INFO_ACTION_BTN);
            Image = hasLoyaltyInfo ? SkinManager.CurrentSkin.Icons.RemoveLoyaltyInfo : SkinManager.CurrentSkin.Icons.AddLoyaltyInfo;
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
