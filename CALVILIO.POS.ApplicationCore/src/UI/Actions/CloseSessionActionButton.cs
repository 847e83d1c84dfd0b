/*
 * Action button that supplies a caption and icon for closing the session. Both click handlers
 * throw InvalidOperationException, so neither click path performs the close here.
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
    [ActionButton("{D0A15D1B-76E7-4D0D-A634-F05E9D742900}", new[] { PosType.Autoservicio })]
    public class CloseSessionActionButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CLOSE_SESSION_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CloseSession;
        }

        // The message says the operation is only allowed on another kind of terminal. The handler
        // below throws the same exception with the same message.
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            throw new InvalidOperationException("Operación sólo permitida en los TPVWeb");
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación sólo permitida en los TPVWeb");
        }
    }
}
