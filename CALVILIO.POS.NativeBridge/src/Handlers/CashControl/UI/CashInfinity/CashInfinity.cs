/*
 * Drives a cash-handling device through a CashInfinityAPI instance and turns each point-of-sale
 * cash operation into a sequence of modal views and device calls. Connect must run first because
 * it builds the API object that every other method dereferences. Device calls go through Execute,
 * which logs failures and rethrows them as CashControlException. Each view subscribes to the API's
 * deposit and status events for the life of its dialog and unsubscribes after ShowOwnedDialog
 * returns. The updateBalanceAmountOnCassetteInserted flag decides whether cassette insertions sync
 * the POS amount, and it is cleared while the advanced options dialog is open.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using log4net;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity
{
	public class CashInfinity : ICashControl
	{
		#region Attributes
		/// <summary>
		/// Assigned only in Connect; Reset reconnects this same instance instead of creating a new
		/// one.
		/// </summary>
		private CashInfinityAPI api;
		private readonly ICashControlSettingsStore settingsStore;
		private readonly ILog logger;
		/// <summary>
		/// Starts true in the constructor; only DisableUpdateBalanceAmountOnCassetteInserted clears
		/// it, and its returned disposable sets it back.
		/// </summary>
		private bool updateBalanceAmountOnCassetteInserted;
		private readonly ICashControlActionRegistry actionRegistry;
		#endregion

		public CashInfinity(ICashControlSettingsStore settingsStore, ILog logger, ICashControlActionRegistry actionRegistry)
		{
			this.settingsStore = settingsStore;
			this.logger = logger;
			this.actionRegistry = actionRegistry;
			this.updateBalanceAmountOnCassetteInserted = true;
		}

		/// <summary>
		/// Device event handler: when enabled, asks the action registry to align the POS amount
		/// with the device amount; any exception is logged and swallowed so it never reaches the
		/// API's event source.
		/// </summary>
		private void OnCassetteInserted()
		{
			if (!this.updateBalanceAmountOnCassetteInserted)
				return;

			try
			{
				this.actionRegistry.UpdatePosAmountToCashControlAmount();
			}
			catch (Exception e)
			{
				logger.Error("No se ha podido registrar variación de efectivo", e);
			}
		}

		/// <summary>
		/// Marshalled to the UI thread because the device raises this event outside the form flow.
		/// Closing the error view only ends the dialog with OK after the user confirms the problem
		/// is solved; the reset option runs Reset behind a progress view.
		/// </summary>
		private void OnDeviceError(string errorCode, string recoverUrl)
		{
			UIThreadChecker.Invoke(() =>
			{
				logger.ErrorFormat("Ha ocurrido un error. {0}. RecoveryUrl: {1}", errorCode, recoverUrl);
				using (var errorView = new ErrorView())
				{
					errorView.OnClose += () =>
					{
						if (MessageView.ShowYesNo(Localize.Text(Res.Msg.MSG_CASHINFINITY_ERROR_ASK_CONTINUE)) == DialogResult.Yes)
						{
							this.logger.Warn("El usuario asegura haber solucionado el problema de CashInfinity");
							errorView.DialogResult = DialogResult.OK;
						}
					};
					errorView.OnReset += () => DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_RESET), this.Reset);
					errorView.ShowError(errorCode, recoverUrl);
					errorView.ShowOwnedDialog();
				}
			});
		}

		/// <summary>
		/// Recreates the API from the current settings on every call and wires its events before
		/// connecting, so insertions and errors raised during connection are handled.
		/// </summary>
		public void Connect()
		{
			Execute(() =>
			{
				try
				{
					this.api = new CashInfinityAPI(this.settingsStore.GetSettings());
					this.api.OnDeviceError += OnDeviceError;
					this.api.OnCassetteInserted += OnCassetteInserted;
					this.api.Connect();
					var currentStatusCode = this.api.GetStatusCode();
					// Status code "13" is treated as the device error state and routed into the
					// reset path below.
					if (currentStatusCode == "13")
						throw new CashControlException(currentStatusCode, "CashInfinity está en estado de error.", "", null);
				}
				catch (CashControlException e)
				{
					// Only CashControlException triggers a reset; any other exception skips the
					// reset and is wrapped by the outer Execute. An exception from Reset itself
					// propagates to the caller.
					logger.Error("No se ha podido conectar con CashInfinity, se intentará un reset", e);
					Reset();
				}
			});
		}

		public void Disconnect()
		{
			this.Execute(this.api.Disconnect);
		}

		/// <summary>
		/// OnLoadView starts the device change operation only once the dialog is loaded. The
		/// success callback calls onSuccess and then closes with OK, failure closes with Cancel,
		/// and the last delegate passes view.HasException to the API.
		/// </summary>
		public void Collect(decimal quantity, Action<CashControlResult> onSuccess)
		{
            this.api.EnsureDeviceIsConnected();
			
            using (var view = new PaymentView(quantity))
			{
				view.OnCancel += () => DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_CANCELLING_OPERATION), api.CancelChange);

				this.api.OnAmountDeposited += view.UpdateDepositAmount;
				this.api.OnDeviceStatusChanged += view.UpdateStatus;
				view.OnLoadView += () => Execute(() => this.api.Change(quantity, (result) =>
				{
					onSuccess(result);
					view.DialogResult = DialogResult.OK;
				}, (result) => view.DialogResult = DialogResult.Cancel, () => view.HasException));
				view.ShowOwnedDialog();
				this.api.OnAmountDeposited -= view.UpdateDepositAmount;
				this.api.OnDeviceStatusChanged -= view.UpdateStatus;
			}
		}

        /// <summary>
        /// A refund is a change operation with the quantity negated, e.g. refunding 5 calls
        /// Change(-5). onSuccess runs only if the success callback assigned a result; the failure
        /// callback is ignored, so a failed refund returns silently.
        /// </summary>
        public void Refund(decimal quantity, Action<CashControlResult> onSuccess)
        {
            this.api.EnsureDeviceIsConnected();
            CashControlResult result = null;
            DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_REFUNDING),
                () => this.api.Change(-quantity, (x) => result = x, _ => { }, () => false));
            if (result != null)
                onSuccess(result);
        }

		public void ShowStatus()
		{
			using (var view = new DenominationStatusView())
			{
				view.BindTo(this.Execute(() => this.api.GetDenominationStatus()));
				view.ShowOwnedDialog();
			}
		}

		/// <summary>
		/// Sums TotalAmount over all denominations; an empty status array yields 0.
		/// </summary>
		public decimal GetTotalAmount()
		{
			return this.Execute(() => 
				(from denominatonStatus in this.api.GetDenominationStatus() 
				 select denominatonStatus.TotalAmount).Sum()
			);
		}

		/// <summary>
		/// Shared by AddChange and GiveChange. Loading the view opens a cash-in session, Cancel
		/// cancels it, and Save ends it before passing the amount the view reports to
		/// onIntroducedAmount.
		/// </summary>
		private void IntroduceAmount(string title, string infoText, bool allowZeroIntroducedAmount, Action<decimal> onIntroducedAmount)
		{
			using (var view = new AddChangeView())
			{
				view.AllowZeroIntroducedAmount = allowZeroIntroducedAmount;
				this.api.OnAmountDeposited += view.UpdateDepositAmount;
				this.api.OnDeviceStatusChanged += view.UpdateStatus;
				view.OnCancel += () =>
				{
					this.DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_CANCELLING_OPERATION), this.api.CancelCashin);
					view.DialogResult = DialogResult.Cancel;
				};
				view.OnSaveChange += () =>
				{
					DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_PROCESSING_OPERATION), this.api.EndCashin);
					onIntroducedAmount(view.IntroducedAmount);
					view.DialogResult = DialogResult.OK;
				};
				view.OnLoadView += () => this.Execute(this.api.AddCashin);
				view.Info = infoText;
				view.Title = title;
				view.ShowOwnedDialog();
				this.api.OnAmountDeposited -= view.UpdateDepositAmount;
				this.api.OnDeviceStatusChanged -= view.UpdateStatus;
			}
		}

		public void AddChange()
		{
            this.api.EnsureDeviceIsConnected();
            IntroduceAmount(
				title: Localize.Text(Res.Web.CASHINFINITY_ADD_CHANGE_VIEW),
				infoText: Localize.Text(Res.Web.CASHINFINITY_ADD_CHANGE_VIEW_INFO_LBL),
				allowZeroIntroducedAmount: true,
				onIntroducedAmount: _ => { }
			);
		}

		/// <summary>
		/// The inserted amount becomes the float the user breaks into chosen denominations. Cancel
		/// refunds the whole inserted amount. If Cashout fails with a CashControlException, the
		/// amount reported by the view is refunded, and the dialog still closes with OK.
		/// </summary>
		public void GiveChange()
		{
            this.api.EnsureDeviceIsConnected();
			IntroduceAmount(
				title: Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW),
				infoText: Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_INFO_LBL),
				allowZeroIntroducedAmount: false,
				onIntroducedAmount: (introducedAmount) =>
				{
					using (var view = new GiveChangeView(this.api.GetDenominationStatus(), introducedAmount))
					{
						view.OnCancel += () =>
						{
							this.Refund(introducedAmount, _ => { });
							view.DialogResult = DialogResult.Cancel;
						};
						view.OnGiveChange += (amount, denominations) =>
						{
							try
							{
								DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_PROCESSING_OPERATION), () => this.api.Cashout(denominations));
							}
							catch (CashControlException e)
							{
								this.logger.Error("No se ha podido realizar el cambio de dinero", e);
								this.Refund(amount, _ => { });
							}
							view.DialogResult = DialogResult.OK;
						};
						view.ShowOwnedDialog();
					}
				}
			);
		}

		/// <summary>
		/// Denominations with Value &gt;= 5 count as bills and smaller ones as coins. Before
		/// collection TotalAmount is summed, afterwards TotalChangeAmount. Example: coins 30 and
		/// bills 200 before, and coins 10 and bills 50 after, give coin collected 20, bill
		/// collected 150 and 60 as the first result value.
		/// </summary>
		public void CloseDay(Action<CashControlStatusResult> onSuccess)
		{
            this.api.EnsureDeviceIsConnected();
			var previousDenominations = Execute(() => api.GetDenominationStatus());
			bool canCollect;
			var amountToKeep = GetAmountToKeep(previousDenominations, out canCollect);

			var previousBillsAmount = (from x in previousDenominations where x.Value >= 5 select x.TotalAmount).Sum();
			var previousCoinsAmount = (from x in previousDenominations where x.Value < 5 select x.TotalAmount).Sum();

			if (canCollect)
				DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_COLLECTING), () => this.api.Collect(previousDenominations, amountToKeep));

            // Starts empty so that, if the progress view never assigns it, the remaining amounts
            // sum to zero.
            DenominationStatus[] currentDenominations = new DenominationStatus[0];
			DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_CHECKING_COLLECTED_AMOUNT), () => currentDenominations = Execute(() => api.GetDenominationStatus()));

			var currentCoinsAmount = (from x in currentDenominations where x.Value < 5 select x.TotalChangeAmount).Sum();
			var currentBillsAmount = (from x in currentDenominations where x.Value >= 5 select x.TotalChangeAmount).Sum();

			var currentCollectedAmount = (currentCoinsAmount + currentBillsAmount);
			var coinCollectedAmount = previousCoinsAmount - currentCoinsAmount;
			var billCollectedAmount = previousBillsAmount - currentBillsAmount;

			// Each prompt is skipped when its collected difference is zero.
			OpenCoinsDevive(coinCollectedAmount);
			OpenBillDevive(billCollectedAmount);

			onSuccess(new CashControlStatusResult(currentCollectedAmount, coinCollectedAmount, billCollectedAmount));
		}

		/// <summary>
		/// Returns null, meaning no amount to keep, when the collect-mode setting is missing or
		/// equals "watermark" after trimming and lowercasing. Otherwise the user enters the amount
		/// in CloseDayView. canCollect becomes false if the dialog is not confirmed or the amount
		/// exceeds the current change total.
		/// </summary>
		private decimal? GetAmountToKeep(DenominationStatus[] currentDenominations, out bool canCollect)
		{
			canCollect = true;
			var settings = settingsStore.GetSettings();
			if (!settings.ContainsKey("cashinfinity.collect-mode"))
				return null;

			if (settings["cashinfinity.collect-mode"].Trim().ToLower() == "watermark")
				return null;

			using (var view = new CloseDayView())
			{
				var notSetFixedAmount = !settings.ContainsKey("cashinfinity.collect-mode.fixed-amount") || string.IsNullOrEmpty(settings["cashinfinity.collect-mode.fixed-amount"].Trim());
				view.AllowEditQuantity = notSetFixedAmount;
				// A configured fixed amount locks the field and is parsed with the invariant
				// culture, then formatted with the currency's decimal digits, e.g. "100.5" with 2
				// digits gives "100.50".
				view.DefaultQuantity = notSetFixedAmount ? "" : Convert.ToDecimal(settings["cashinfinity.collect-mode.fixed-amount"].Trim(), CultureInfo.InvariantCulture).ToString("F{0}".F(Currency.DecimalDigits));

				var dialogResult = view.ShowDialog();
				canCollect = dialogResult == DialogResult.OK;

                var currentCoinsAmount = (from x in currentDenominations where x.Value < 5 select x.TotalChangeAmount).Sum();
                var currentBillsAmount = (from x in currentDenominations where x.Value >= 5 select x.TotalChangeAmount).Sum();
                if (view.Quantity > currentCoinsAmount + currentBillsAmount)
                {
                    MessageView.ShowInfo(Localize.Text(Res.Web.CASHINFINITY_CLOSE_DAY_CANNOT_KEEP_DESIRED_CHANGE, view.Quantity));
                    canCollect = false;
                }
                return view.Quantity;
			}
		}

		/// <summary>
		/// Unlocks the bill unit after the user agrees and, if the device reports busy, waits up to
		/// one hour (3600 seconds) for it to return to idle.
		/// </summary>
		private void OpenBillDevive(decimal currentCollectedAmount)
		{
			if (currentCollectedAmount == decimal.Zero)
				return;

			if (MessageView.ShowYesNo(Localize.Text(Res.Msg.MSG_CASHINFINITY_OPEN_NOTE_DEVICES)) == DialogResult.Yes)
			{
				Execute(this.api.UnlockBillsDevice);
				if (this.api.IsBusy())
					DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_CLOSE_BILL_DEVICE), () => this.api.WaitIdle(timeoutSeconds: (int)TimeSpan.FromHours(1).TotalSeconds));
			}
		}

		/// <summary>
		/// Coin counterpart of OpenBillDevive, with the same zero check, confirmation and one-hour
		/// wait.
		/// </summary>
		private void OpenCoinsDevive(decimal currentCollectedAmount)
		{
			if (currentCollectedAmount == decimal.Zero)
				return;

			if (MessageView.ShowYesNo(Localize.Text(Res.Msg.MSG_CASHINFINITY_OPEN_COIN_DEVICES)) == DialogResult.Yes)
			{
				Execute(this.api.UnlockCoinsDevice);
				if (this.api.IsBusy())
					DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_CLOSE_COIN_DEVICE), () => this.api.WaitIdle(timeoutSeconds: (int)TimeSpan.FromHours(1).TotalSeconds));
			}
		}

		/// <summary>
		/// Forwards device status changes to the progress view while the action runs through
		/// Execute, so wrapped errors leave the view after the subscription is removed.
		/// </summary>
		private void DoInProgressView(string message, Action action)
		{
			using (var view = new ProgressView())
			{
				this.api.OnDeviceStatusChanged += view.UpdateStatus;
				view.Show(message, () => Execute(action));
				this.api.OnDeviceStatusChanged -= view.UpdateStatus;
			}
		}

		/// <summary>
		/// Cassette-insertion syncing stays off until the using block disposes its guard, which
		/// also happens if a handler throws. Unlike the bill handler, the coin, collect-all and
		/// clear handlers always wait for idle without checking IsBusy.
		/// </summary>
		public void ShowAdvancedOptions()
		{
            this.api.EnsureDeviceIsConnected();

			using (this.DisableUpdateBalanceAmountOnCassetteInserted())
			{
				using (var view = new AdvancedOptionsView(this.api.Type))
				{
					view.OnCancel += () => view.DialogResult = DialogResult.Cancel;
					view.OnOpenCoinsDevice += () =>
					{
						Execute(this.api.UnlockCoinsDevice);
						DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_CLOSE_COIN_DEVICE), () => this.api.WaitIdle(timeoutSeconds: (int)TimeSpan.FromHours(1).TotalSeconds));
					};
					view.OnOpenBillsDevice += () =>
					{
						Execute(this.api.UnlockBillsDevice);
						if (this.api.IsBusy())
							DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_CLOSE_BILL_DEVICE), () => this.api.WaitIdle(timeoutSeconds: (int)TimeSpan.FromHours(1).TotalSeconds));
					};
					view.OnCollectAll += () =>
					{
						Execute(api.CollectAll);
						DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_COLLECT_ALL), () => this.api.WaitIdle(timeoutSeconds: (int)TimeSpan.FromHours(1).TotalSeconds));
					};
					view.OnClearCoinsDevice += () =>
					{
						Execute(this.api.ClearCoinsDevice);
						DoInProgressView(Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_CLEAR_COIN_DEVICE), () => this.api.WaitIdle(timeoutSeconds: (int)TimeSpan.FromHours(1).TotalSeconds));
					};
					view.OnOpenConfiguration += () =>
					{
						var psi = new ProcessStartInfo { FileName = "http://{0}".F(this.settingsStore.GetSettings()["cashinfinity.ip"]), UseShellExecute = true };
						Process.Start(psi);
					};
					view.ShowOwnedDialog();
				}
			}
		}

		/// <summary>
		/// Clears the flag immediately; disposing the result sets it back to true.
		/// </summary>
		private IDisposable DisableUpdateBalanceAmountOnCassetteInserted()
		{
			this.updateBalanceAmountOnCassetteInserted = false;
			return new DisposableAction(() => this.updateBalanceAmountOnCassetteInserted = true);
		}

		/// <summary>
		/// Runs reset, disconnect and connect as one Execute, so a failure in any step stops the
		/// later ones.
		/// </summary>
		public void Reset()
		{
			Execute(() =>
			{
				this.api.Reset();
				this.api.Disconnect();
				this.api.Connect();
			});
		}

		/// <summary>
		/// Captures the function's result in a closure so the value variant shares the same error
		/// handling as the action variant.
		/// </summary>
		private T Execute<T>(Func<T> func)
		{
			var result = default(T);
			Execute(() => { result = func(); });
			return result;
		}

		/// <summary>
		/// CashControlException is logged and rethrown unchanged to keep its code. Any other
		/// exception is logged and wrapped with code "COMUNICATION", a localized message, the
		/// original message and the original exception as inner.
		/// </summary>
		private void Execute(Action action)
		{
			try
			{
				action();
			}
			catch (CashControlException e)
			{
				logger.Warn("Error al realizar operación en CashInfinity", e);
				throw;
			}
			catch (Exception e)
			{
				logger.Warn("Error al realizar operación en CashInfinity", e);
				throw new CashControlException("COMUNICATION", Localize.Text(Res.Msg.MSG_CASHINFINITY_OPERATION_ERROR), e.Message, e);
			}
		}
	}
}
