/*
 * Wizard page that also shows status text and can be called from any thread.
 */
namespace CALVILIO.POS.Wizard.UI.Pages.SaveChanges
{
    public interface ISaveChangesPage : IWizardPage
    {
        void ShowStatusFromAnyThread(string status);
    }
}
