/*
 * Placeholder action with empty text, no image and click handlers that do nothing. It is tagged
 * for all three PosType values and for the select-sale-location screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{ACA17932-E0EF-4313-A193-A186B8381BB3}", PosType.Manager, PosType.Table, PosType.Cashier, ShowInSelectSaleLocation = true)]
    public class NullButton : ActionButton
    {
        protected override string GetText()
            => string.Empty;

        /// <summary>
        /// The image is null, not an empty bitmap, so this button carries no icon at all.
        /// </summary>
        protected override Image GetImage()
            => null;

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
        }
    }
}
