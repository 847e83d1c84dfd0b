/*
 * Autoservicio-only action button that calls MainViewModel.CreateLoss. It takes its caption from
 * CREATE_LOSS_BTN and shows the skin's Loss icon.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{B7F6C3FE-33C4-47A9-BA8B-5B6074131FFC}", new[] { PosType.Autoservicio })]
    public class CreateLossButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CREATE_LOSS_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.Loss;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CreateLoss();
        }

        // Throws InvalidOperationException rather than acting when the click comes through the
        // sale-location selection path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
