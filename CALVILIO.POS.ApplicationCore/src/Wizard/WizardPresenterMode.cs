/*
 * Modes the configuration wizard can run in, passed to IWizardPresenter.Run.
 */
namespace CALVILIO.POS.ApplicationCore.Wizard
{
	public enum WizardPresenterMode
	{
		Normal,
		FirstRun,
		DatasourceOnly
	}
}
