/*
 * Wizard page contract: binds to state, writes edits back, exposes a WinForms UserControl,
 * translates its text and adapts to lite mode.
 */
using System.Windows.Forms;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI.Pages
{
    public interface IWizardPage
    {
        void SetPresenter(IWizardPagePresenter presenter);

        void BindTo(WizardState state);

        bool UpdateWizardState();

        UserControl AsUserControl();

        void Translate();

        void ConfigureForLite(WizardState state);
    }
}
