/*
 * Edits table companions. It uses the localized TABLE_COMPANIONS_BTN caption and the skin's
 * TableCompanions icon, and a main-screen click calls SetTableCompanions. A click routed to the
 * selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Listed for Cashier, FastFood and BarRestaurant, with no selection-screen flag.
    /// </summary>
    [ActionButton("{3BE28070-2151-4be5-802E-BE23F849BC3D}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SetTableCompanionsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.TABLE_COMPANIONS_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.TableCompanions;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetTableCompanions();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
