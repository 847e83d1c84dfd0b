using System.IO;
using System.Windows.Forms;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.ApplicationCore.Wizard
{
	/// <summary>
	/// Runs the wizard program, which lives beside this application. Outside the first run the
	/// wizard rebuilds the data, so the user is asked first; a "no" fails the presenter.
	/// </summary>
	public class WizardPresenter : Presenter, IWizardPresenter
	{
		public const string WIZARD_EXE = "CALVILIO.POS.Wizard.exe";

		private readonly IProcessManager processManager;
		private readonly ISystemEnvironment systemEnvironment;
		private WizardPresenterMode mode;

		public WizardPresenter(IProcessManager processManager, ISystemEnvironment systemEnvironment)
		{
			this.processManager = processManager;
			this.systemEnvironment = systemEnvironment;
		}

		public Result Run(WizardPresenterMode mode)
		{
			this.mode = mode;
			return Run();
		}

		public override void Execute()
		{
			if (mode != WizardPresenterMode.FirstRun &&
			    MessageBox.ShowYesNo(Localize.Text(Res.Cfg.CONFIRM_WIZARD_WARNING_LBL), Localize.Text(Res.Cfg.CONFIRM_WIZARD), MessageBoxIcon.Warning) != DialogResult.Yes)
			{
				SetFailed();
				return;
			}

			// The wizard takes "--install" on the first run; it needs administrator rights.
			processManager.RunElevated(Path.Combine(systemEnvironment.ApplicationLocation, WIZARD_EXE), mode == WizardPresenterMode.FirstRun ? "--install" : "");
		}
	}
}
