/*
 * Implements ICashControlService without any device. Every operation that would act on a device
 * only shows a not-available warning box, while Connect, Disconnect and Reset do nothing at all.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.Windows.Forms;
using System;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl
{
	public class NullCashControlService : ICashControlService
	{
		private readonly IMessageBoxProvider messageBox;

		public NullCashControlService(IMessageBoxProvider messageBox)
		{
			this.messageBox = messageBox;
		}

		/// <summary>
		/// Reports success with a zero amount, so a caller that checks the flag proceeds as if the
		/// drawer held nothing.
		/// </summary>
		public System.ValueTuple<bool, decimal> TryGetCurrentAmount()
		{
			return new System.ValueTuple<bool, decimal>(true, decimal.Zero);
		}

		public void CloseDay(Action<CashControlStatusResult> onSuccess)
		{
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_NOT_AVAILABLE), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// onSuccess is never invoked here, even for a zero amount, so a caller waiting on the
		/// callback gets no result.
		/// </summary>
		public void ApplyTransaction(decimal amount, Action<CashControlResult> onSuccess)
		{
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_NOT_AVAILABLE), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		public void GiveChange()
		{
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_NOT_AVAILABLE), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		public void AddChange()
		{
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_NOT_AVAILABLE), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		public void ShowAdvancedOptions()
		{
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_NOT_AVAILABLE), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		public void ShowStatus()
		{
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_NOT_AVAILABLE), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Shows no message, so connecting, disconnecting or resetting never interrupts the user
		/// with a dialog.
		/// </summary>
		public void Connect()
		{
		}

		public void Disconnect()
		{
		}

		public void Reset()
		{
		}
	}
}
