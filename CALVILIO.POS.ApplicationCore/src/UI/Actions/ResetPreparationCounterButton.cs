/*
 * Action that resets the preparation counter, tagged for the Manager PosType only and shown on the
 * select-sale-location screen as well. Each click handler forwards to a ResetPreparationCounter
 * method, one on MainViewModel and one on SelectSaleLocationViewModel, so the reset works from
 * either screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{5232C142-714F-41D6-BA24-038BDC0A79A0}", PosType.Manager, ShowInSelectSaleLocation = true)]
    public class ResetPreparationCounterButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.RESET_PREPARATION_COUNTER_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PreparationCounter;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.ResetPreparationCounter();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.ResetPreparationCounter();
    }
}
