/*
 * Searches for pending delivery notes from either the main screen or the sale-location selection
 * screen. It forwards to FindPendingDeliveryNote on the view model that handles the click.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Limited to the Autoservicio and Administracion POS types, so Tactil is left out, unlike
    /// CreateDeliveryNoteButton. It is flagged for the sale-location screen.
    /// </summary>
    [ActionButton("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}", new[] { PosType.Autoservicio, PosType.Administracion }, ShowInSelectSaleLocation = true)]
    public class FindPendingDeliveryNoteButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.FIND_PENDING_DELIVERY_NOTES_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ShowDeliveryNotes;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.FindPendingDeliveryNote();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.FindPendingDeliveryNote();
        }
    }
}
