/*
 * Action button that creates a sales order through MainViewModel.CreateSalesOrder. It is shown on
 * the Autoservicio, Administracion and Tactil POS types.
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
    [ActionButton("{4E6EB96B-FA1E-460f-8D98-4CF6E9F1B73F}", new[] { PosType.Autoservicio, PosType.Administracion, PosType.Tactil })]
    public class CreateSalesOrderButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CREATE_SALE_ORDER_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CreateSalesOrder;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CreateSalesOrder();
        }

        // Throws NotSupportedException with no message, while most sibling buttons throw
        // InvalidOperationException with text. Code that catches only one of these types behaves
        // differently here.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new NotSupportedException();
        }
    }
}
