/*
 * Contract for the wizard window: it toggles the navigation buttons, sets the Next button's
 * caption, shows or hides pages, and is linked to a controller through SetController.
 */
using CALVILIO.POS.Wizard.UI.Pages;

namespace CALVILIO.POS.Wizard.UI
{
    public interface IWizardView
    {
        bool EnableBackButton { set; }

        bool EnableNextButton { set; }

        bool EnableCancelButton { set; }

        string NextButtonText { set; }

        void Start();

        void Next();

        void Show(IWizardPage view);

        void Hide(IWizardPage view);

        void Stop();

        void SetController(IWizardController controller);
    }
}
