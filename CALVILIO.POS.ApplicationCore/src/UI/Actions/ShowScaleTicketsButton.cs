/*
 * A Cashier-only button that shows scale tickets. It has a localized caption and the skin's
 * ScaleTickets icon, and a main-screen click calls ShowScaleTickets. The selection-screen handler
 * throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Module is ScaleSystem, and no selection-screen flag is set.
    /// </summary>
    [ActionButton("{9872314C-E6FD-4F1B-9FE1-96EC5DB29D75}", new[] { PosType.Cashier }, Module = "ScaleSystem")]
    public class ShowScaleTicketsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_SCALE_TICKETS_ACTION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ScaleTickets;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ShowScaleTickets();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
