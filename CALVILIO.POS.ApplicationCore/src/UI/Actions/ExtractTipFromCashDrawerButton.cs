/*
 * Action button that extracts a pending tip from the cash drawer. It is offered to the
 * Autoservicio, Administracion and Tactil POS types.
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
    [ActionButton("{D8CD73B8-B320-44B8-8546-D9E018A2865F}", new[] { PosType.Autoservicio, PosType.Administracion, PosType.Tactil })]
    public class ExtractTipFromCashDrawerButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.EXTRACT_TIP_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ExtractPendingTip;
        }

        // The view model method is named ExtractPendingTip, not after the class, so searches for
        // the class name will not find it.
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ExtractPendingTip();
        }

        // Throws NotSupportedException with no message, unlike the InvalidOperationException most
        // sibling buttons throw.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new NotSupportedException();
        }
    }
}
