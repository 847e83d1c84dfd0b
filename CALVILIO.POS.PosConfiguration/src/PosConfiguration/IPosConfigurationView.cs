/*
 * View contracts: the compatibility view binds to its context, and the POS configuration view
 * binds a model and can refresh its skin and password display.
 */
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration {

    public interface ICompatibilityOptionsView : IView<ICompatibilityOptionsPresenter> {
        void BindTo(CompatibilityOptionsContext context);
    }

    public interface IPosConfigurationView : IView<IPosConfigurationPresenter> {
        void BindTo(PosConfigurationModel model);
        void UpdateSkin(SkinInfo skin);
        void UpdatePassword(string value);
    }

}
