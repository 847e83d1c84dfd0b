/*
 * Shows courses to prepare. The caption comes from GET_COURSES_TO_PREPARE_BTN and the icon from
 * the skin's GetCoursesToPrepare image. A main-screen click calls ShowCourses, and the
 * selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{B76DF138-9C30-497E-A24E-A8DD20D82759}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class ShowCoursesToPrepareButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.GET_COURSES_TO_PREPARE_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.GetCoursesToPrepare;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // Called without arguments, so the selected line plays no part in it.
            MainViewModel.ShowCourses();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
