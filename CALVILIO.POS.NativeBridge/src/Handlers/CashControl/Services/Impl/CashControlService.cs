/*
 * Wraps an ICashControl device interface for the POS UI. Every operation except Connect and
 * TryGetCurrentAmount runs through InTryCatch. InTryCatch shows a wait cursor and suspends the
 * auto-hide cursor filter. It turns a CashControlException into a logged error and a warning box
 * instead of letting it propagate, while other exception types pass through. Connect also queues a
 * FixPosAmount action in the registry once the device connects.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using CALVILIO.Windows.Forms;
using log4net;
using System;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl
{
	public class CashControlService : ICashControlService
	{
		private readonly ILog logger;

		private readonly ICashControl cashControl;

		private readonly IMessageBoxProvider messageBox;

		private readonly ICashControlActionRegistry operationsRegistry;

		public CashControlService(ICashControl cashControl, IMessageBoxProvider messageBox, ILog logger, ICashControlActionRegistry operationsRegistry)
		{
			this.cashControl = cashControl;
			this.logger = logger;
			this.operationsRegistry = operationsRegistry;
			this.messageBox = messageBox;
		}

		/// <summary>
		/// Returns (true, total) on success, or (false, 0) after logging and showing an error box
		/// when the device throws CashControlException.
		/// </summary>
		public System.ValueTuple<bool, decimal> TryGetCurrentAmount()
		{
			bool succeeded;
			decimal currentAmount;
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				succeeded = true;
				currentAmount = this.cashControl.GetTotalAmount();
			}
			catch (CashControlException ex)
			{
				this.logger.Error("Error al obtener el total", ex);
				this.messageBox.Show(ex.ToErrorMessage(), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.ERROR), System.Windows.Forms.MessageBoxIcon.Hand);
				succeeded = false;
				currentAmount = decimal.Zero;
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			return new System.ValueTuple<bool, decimal>(succeeded, currentAmount);
		}

		public void ApplyTransaction(decimal amount, Action<CashControlResult> onSuccess)
		{
			this.InTryCatch(delegate()
			{
				// Zero is a no-op; a positive amount collects and a negative one refunds, both
				// with the absolute value, so -12.50 calls Refund(12.50).
				if (amount == decimal.Zero)
				{
					return;
				}
				if (amount > decimal.Zero)
				{
					this.cashControl.Collect(System.Math.Abs(amount), onSuccess);
					return;
				}
				this.cashControl.Refund(System.Math.Abs(amount), onSuccess);
			});
		}

		public void CloseDay(Action<CashControlStatusResult> onSuccess)
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.CloseDay(onSuccess);
			});
		}

		public void GiveChange()
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.GiveChange();
			});
		}

		public void AddChange()
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.AddChange();
			});
		}

		public void ShowAdvancedOptions()
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.ShowAdvancedOptions();
			});
		}

		public void ShowStatus()
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.ShowStatus();
			});
		}

		/// <summary>
		/// Not wrapped in InTryCatch, so a CashControlException from Connect reaches the caller,
		/// and the registry update runs only when the connection succeeds.
		/// </summary>
		public void Connect()
		{
			this.cashControl.Connect();
			this.operationsRegistry.UpdatePosAmountToCashControlAmount();
		}

		public void Disconnect()
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.Disconnect();
			});
		}

		public void Reset()
		{
			this.InTryCatch(delegate()
			{
				this.cashControl.Reset();
			});
		}

		/// <summary>
		/// The finally block restores the default cursor and re-enables the filter even when the
		/// action throws, including exception types that are not caught here.
		/// </summary>
		private void InTryCatch(Action action)
		{
			try
			{
				AutoHideCursorMessageFilter.Instance.Disable();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				action();
			}
			catch (CashControlException ex)
			{
				this.HandleCashControlException(ex);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				AutoHideCursorMessageFilter.Instance.Enable();
			}
		}

		private void HandleCashControlException(CashControlException ex)
		{
			// A missing code is shown as Unknown; for example, an empty code with description
			// "Jam" gives "[Unknown] - Jam".
			string text = "[{0}] - {1}".F(new object[]
			{
				string.IsNullOrEmpty(ex.ErrorCode) ? "Unknown" : ex.ErrorCode,
				ex.ErrorDescription
			});
			this.logger.Error("Error al realizar operación con el módulo de control de efectivo", ex);
			this.messageBox.Show(Localize.Text(Msg.MSG_CASH_CONTROL_ACTION_NOT_COMPLETED, new object[]
			{
				text
			}), Localize.Text(CALVILIO.POS.Common.Localization.Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Exclamation);
		}
	}
}
