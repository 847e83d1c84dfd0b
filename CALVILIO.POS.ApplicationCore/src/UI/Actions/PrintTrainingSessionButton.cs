/*
 * Action that prints a training session, tagged for the Manager PosType only and shown on the
 * select-sale-location screen as well. Each click handler forwards to a PrintTrainingSession
 * method, one on MainViewModel and one on SelectSaleLocationViewModel, so the print works from
 * either screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{312577B3-7E04-4291-A17A-39C17901F810}", PosType.Manager, ShowInSelectSaleLocation = true)]
    public class PrintTrainingSessionButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PRINT_TRAINING_SESSION_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.TrainingSessions;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.PrintTrainingSession();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => SelectSaleLocationViewModel.PrintTrainingSession();
    }
}
