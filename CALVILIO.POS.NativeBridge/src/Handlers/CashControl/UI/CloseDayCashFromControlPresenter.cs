/*
 * Asks for confirmation and closes the cash-control day, then records an audit event and shows the
 * result in an owned dialog. Execute starts failed and completes only inside the service callback,
 * so declining, lacking drawer permission or a caught CashControlException leaves it failed. The
 * dialog's Close and PrintAndClose both end it by setting the view's DialogResult to Cancel.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using System.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	public class CloseDayFromCashControlContext
	{
		public CloseDayFromCashControlContext(bool canOpenCashDrawers)
		{
			CanOpenCashDrawers = canOpenCashDrawers;
		}

		public bool CanOpenCashDrawers { get; }
	}

	public class CloseDayCashFromControlPresenter :
		PresenterWithContext<CloseDayFromCashControlContext>,
		ICloseDayFromCashControlPresenter
	{
		private readonly ICashControlService cashControl;
		private readonly ICloseDayFromCashControlView view;
		private readonly ICashControlActionRegistry actionRegistry;

		public CloseDayCashFromControlPresenter(
			ICashControlService cashControl,
			ICloseDayFromCashControlView view,
			ICashControlActionRegistry actionRegistry)
		{
			this.cashControl = cashControl;
			this.view = view;
			this.actionRegistry = actionRegistry;
		}

		public override void Execute()
		{
			// Completion is set only in the CloseDay callback, so every other path ends failed.
			this.SetFailed();
			this.CloseDay();
		}

		private void CloseDay()
		{
			try
			{
				// Without drawer permission it returns with no prompt, leaving the presenter
				// failed.
				if (this.Context.CanOpenCashDrawers == false)
				{
					return;
				}
				var answer = this.MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_CASH_CONTROL_CLOSE_DAY), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
				if (answer == DialogResult.Yes)
				{
					// The callback completes the presenter before auditing and showing the view.
					this.cashControl.CloseDay(result =>
					{
						this.SetCompleted();
						this.actionRegistry.RegisterAuditEvent(
							AuditEventType.CashControl_CloseDay,
							Localize.Text(Res.Msg.MSG_CASHCONTROL_CLOSE_DAY, result.TotalValues),
							Localize.Text(Res.Msg.MSG_CASH_CONTROL_CLOSE_DAY_RESULT, result.RemainingChange, result.CoinsValues, result.NotesValues, result.TotalValues));

						this.view.BindTo(result);
						this.view.AttachPresenter(this);
						// The view is bound and given this presenter before it is shown, so its
						// Close and PrintAndClose calls reach this instance.
						this.ShowOwnedDialog(this.view);
					});
				}
			}
			catch (CashControlException ex)
			{
				// Only exceptions raised within this try, before or during the CloseDay call, are
				// turned into an error message.
				this.MessageBox.Show(ex.ToErrorMessage(), Localize.Text(Res.Common.ERROR), MessageBoxIcon.Error);
			}
		}

		public void Close()
		{
			this.view.DialogResult = DialogResult.Cancel;
		}

		public void PrintAndClose(CashControlStatusResult result)
		{
			// Prints remaining change, coins and notes; the total is not passed to the printer.
			this.actionRegistry.PrintCloseDayResult(result.RemainingChange, result.CoinsValues, result.NotesValues);

			// Printing does not change the result: the dialog ends with Cancel, as in Close.
			this.view.DialogResult = DialogResult.Cancel;
		}
	}
}
