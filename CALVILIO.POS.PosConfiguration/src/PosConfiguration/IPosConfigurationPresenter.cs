/*
 * Contracts for the POS configuration dialog (save a model, change the exit password from its
 * current value, open compatibility options) and for the compatibility dialog, which edits a
 * context.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration {

    public interface ICompatibilityOptionsPresenter : IPresenterWithContext<CompatibilityOptionsContext, Result<CompatibilityOptionsContext>> {
        void Save(CompatibilityOptionsContext context);
        void Cancel();
    }

    public interface IPosConfigurationPresenter : IPresenter<Result> {
        void SaveConfiguration(PosConfigurationModel model);
        void Cancel();
        void ChangeExitPassword(string currentPassword);
        void SetCompatibilityOptions();
    }
}
