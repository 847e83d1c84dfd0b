/*
 * Contract for driving the wizard: starting it with a state, navigating between pages, finishing
 * and exiting.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI
{
    public interface IWizardController
    {
        void Start(WizardState state);

        void Next();

        void Back();

        void Finish();

        bool Exit();
    }
}
