using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.Wizard
{
	/// <summary>
	/// Starts the configuration wizard program in the given mode.
	/// </summary>
	public interface IWizardPresenter : IPresenter<Result>
	{
		Result Run(WizardPresenterMode mode);
	}
}
