/*
 * Checks that the sale centre validator flags a duplicated name on every centre that carries it,
 * with messages keyed by indexed property paths such as SaleCenters[0].Name.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Wizard.Services.Impl;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.UI.SkinnableControls;
using Xunit;

namespace CALVILIO.POS.Wizard.Tests
{
    public class WizardStateValidatorTests
    {
        /// <summary>
        /// Builds the same minimal state as the controller tests but leaves mode and product at
        /// their defaults.
        /// </summary>
        private static WizardState State()
        {
            var families = new List<FamilyInfo> { new FamilyInfo("Bebidas", "Refrescos", "", System.Drawing.Color.White, new ProductInfo("Agua", "", true, false, System.Drawing.Color.White, 3)) };
            return new WizardState(new[] { "PR80" }, families, new List<SkinInfo> { new SkinInfo("Default", null) }, "es", new[] { "es" },
                new[] { new DemoDataSet("FruitShop", "Frutería") }, InstallationType.Standalone);
        }

        [Fact]
        public void TwoSaleCentresWithOneNameAreBothMarked()
        {
            var state = State();
            // The test relies on the first centre of a fresh state already being named Barra, so
            // renaming the second makes the two names equal.
            state.SaleCenters[1] = new SaleCenterInfo("Barra", 5);

            var notification = new WizardStateSaleCentersValidator().Validate(state);

            Assert.NotEmpty(notification.GetMessagesForProperty("SaleCenters[0].Name"));
            Assert.NotEmpty(notification.GetMessagesForProperty("SaleCenters[1].Name"));
        }
    }
}
