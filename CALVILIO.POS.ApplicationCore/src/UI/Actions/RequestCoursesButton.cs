/*
 * Action that requests the next courses through MainViewModel.RequestCourses, tagged for the
 * Manager, Table and Cashier PosType values. It sets no ShowInSelectSaleLocation flag, and its
 * select-sale-location handler throws InvalidOperationException with a message saying the
 * operation is not allowed from this screen.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{729D5BB5-6FE7-4fe2-9785-DAAAC57B8B28}", PosType.Manager, PosType.Table, PosType.Cashier)]
    public class RequestCoursesButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.REQUEST_COURSES_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.RequestCourses;

        protected override void OnClickWhenMainViewModelIsNotNull()
            => MainViewModel.RequestCourses();

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");
    }
}
