namespace CALVILIO.POS.Wizard.UI.Pages.SaveChanges
{
    /// <summary>
    /// Presenter that builds the database from the state.
    /// </summary>
    public interface ISaveChangesPagePresenter : IWizardPagePresenter
    {
    }
}
