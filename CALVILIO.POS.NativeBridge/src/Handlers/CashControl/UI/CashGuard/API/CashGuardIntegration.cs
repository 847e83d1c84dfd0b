/*
 * Wraps a CashGuard cash device behind blocking methods that each send one command through
 * CashGuardAPI, retry it, and turn any result other than Ok into a CashControlException carrying
 * the device's code and reply text. Every command follows the same path: a StringBuilder with
 * capacity 256 receives the reply text, Retry repeats the call on busy or send-failure codes while
 * pumping Windows messages, the outcome is logged, and CheckResult decides whether to throw.
 * Device events come back through four handler methods bound at construction and registered by
 * RegisterEventListenersCG. Status changes go to registered listeners, errors are shown and
 * followed by a reset, and level warnings are gathered into a list shown by a warning dialog. The
 * class keeps no connection or session state, so the order of init, login, logout and exit calls
 * is left to the caller.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API
{
  using Environment = global::System.Environment;

  public class CashGuardIntegration : IDisposable
  {
    /// <summary>
    /// Besides capping send-failure retries, this value sets the timing: Wait sleeps in 10 ms
    /// slices, send-failure retries wait 10*10 = 100 ms, and busy retries wait 10*10*10 = 1000 ms.
    /// </summary>
    private const int MAX_RETRIES = 10;

    /// <summary>
    /// The handler delegates are created once in the constructor and kept in fields, so the exact
    /// instances handed to registerEvents3CG stay referenced for as long as this object lives.
    /// </summary>
    private readonly CashGuardAPI.CgStatusCallDelegate statusDelegate;

    private readonly CashGuardAPI.CgErrorCallDelegate errorDelegate;

    private readonly CashGuardAPI.CgLevelWarningCallDelegate levelWarningDelegate;

    private readonly CashGuardAPI.CgCashSessionCallDelegate cashSessionDelegate;

    private readonly IList<ICashGuardListener> listeners;

    /// <summary>
    /// Holds distinct warning texts waiting to be shown; it is shared with warningView through a
    /// snapshot function and its Clear method.
    /// </summary>
    private readonly IList<string> warningMessages;

    private readonly WarningView warningView;

    /// <summary>
    /// True from the moment a warning dialog is requested until ShowOwnedDialog returns, so a
    /// second dialog is not requested while one is pending or open.
    /// </summary>
    private bool warningViewIsVisible;

    private readonly log4net.ILog log;

    public CashGuardIntegration(log4net.ILog log)
    {
      statusDelegate = HandleStatusLevel;
      errorDelegate = HandleError;
      levelWarningDelegate = HandleLevelWarning;
      cashSessionDelegate = HandleCashSession;

      this.log = log;
      listeners = new List<ICashGuardListener>();
      warningMessages = new List<string>();
      // The view gets a function returning a copy of the list and the list's Clear method, never
      // the list itself.
      warningView = new WarningView(() => warningMessages.ToArray(), warningMessages.Clear);
    }

    public void RegisterEventListenersCG()
    {
      log.Debug("RegisterEventListenersCG called.");

      var sb = new System.Text.StringBuilder(256);
      // Because the lambda captures sb, every attempt writes into the same builder, which is read
      // once after Retry finishes.
      var returnValue = Retry(() => CashGuardAPI.registerEvents3CG(statusDelegate, errorDelegate, levelWarningDelegate, cashSessionDelegate, sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("RegisterEventListenersCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_CANNOT_REGISTER_EVENTS_HANDLERS));
    }

    public void InitCG(string port)
    {
      log.DebugFormat("InitCG called with portSettings={0}, initSettings={1}.", port, "");

      var sb = new System.Text.StringBuilder(256);
      // Port settings take the form Type:RS232;Name:<port>, so port COM3 becomes
      // Type:RS232;Name:COM3; init settings are passed as an empty string.
      var prt = $"Type:RS232;Name:{port}";
      var returnValue = Retry(() => CashGuardAPI.initCG(prt, "", sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("InitCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_CONNECTION_FAILURE, port));
    }

    public void ExitCG()
    {
      log.Debug("ExitCG called.");

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.exitCG(sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("ExitCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_CLOSE_CONNECTION_FAILURE));
    }

    public void LoginCG(string cashRegId, string cashierId)
    {
      log.DebugFormat("LoginCG called with cashRegID={0}, cashierId={1}.", cashRegId, cashierId);

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.loginStrCG(cashRegId, cashierId, sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("LoginCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_SESSION_START_FAILURE));
    }

    public void LogoutCG()
    {
      log.Debug("LogoutCG called.");

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.logoutCG(sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("LogoutCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_SESSION_END_FAILURE));
    }

    public void ChangeCG()
    {
      log.Debug("ChangeCG called.");

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.changeCG(sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("ChangeCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_GIVE_CHANGE_FAILURE));
    }

    public void RegretCG()
    {
      // The regret type is fixed here, so callers cannot pass another value to regretCG.
      int regretType = 1;

      log.DebugFormat("RegretCG called with regretType={0}.", regretType);

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.regretCG(regretType, sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("RegretCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_CANNOT_REFUND_INTRODUCED_CASH));
    }

    /// <summary>
    /// Unlike the public commands, the reset result is handed back through out parameters and never
    /// checked here, so a failed reset does not throw.
    /// </summary>
    private void ResetCG(out CashGuardOperationResult returnValue, out string returnMessage)
    {
      log.Debug("ResetCG called.");

      var sb = new System.Text.StringBuilder(256);
      returnValue = Retry(() => CashGuardAPI.resetCG(sb));
      returnMessage = sb.ToString();

      log.DebugFormat("ResetCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
    }

    public bool AskPayout(int askToPay)
    {
      // The public form drops the rest amount and reports only whether the full amount was paid
      // out.
      int unused;
      return AskPayout(askToPay, out unused);
    }

    private bool AskPayout(int askToPay, out int amountRest)
    {
      log.DebugFormat("AskPayoutCG called with amountAskPay={0}.", askToPay);

      int result = 0;
      var sb = new System.Text.StringBuilder(256);
      // result is captured by the lambda, so after retries it holds the rest amount from the last
      // attempt.
      var returnValue = Retry(() => CashGuardAPI.askPayout2CG(askToPay, out result, sb));
      var returnMessage = sb.ToString();

      // PayoutRest signals that part of the amount stayed unpaid; it is accepted here, so only the
      // other non-Ok codes throw.
      if (returnValue != CashGuardOperationResult.PayoutRest)
      {
        CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_GET_TOTAL_FAILURE));
      }
      amountRest = result;
      log.DebugFormat("AskPayoutCG returns with amountRest={0}, returnValue={1}, returnMessage={2}.",
                      amountRest,
                      returnValue,
                      returnMessage);
      // Returns true only when nothing stayed unpaid; for example, asking for 500 with a rest of
      // 200 returns false.
      return amountRest == 0;
    }

    public decimal GetTotalCG()
    {
       log.Debug("Cashguard: GetTotalAmount called");
       int outRest;

       // Derives the total by requesting a payout of 10000000 and subtracting what the device
       // reports it could not pay: a rest of 9990000 gives 10000, which is passed to
       // Currency.ToEuros.
       AskPayout(10000000, out outRest);

       log.Debug("Cashguard: Finalizado GetTotalAmount");
      return Currency.ToEuros(10000000 - outRest);
    }

    public bool DispenseCG(int amountDispense, string transactId)
    {
      int amountRest = 0;
      string transactionId = Guid.NewGuid().ToString();
      log.DebugFormat("DispenseCG called with amountDispense={0},  transactId={1}.", amountDispense, transactionId);

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.dispenseCG(amountDispense, transactId, out amountRest, sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("DispenseCG returns with amountRest={0}, returnValue={1}, returnMessage={2}.",
                      amountRest,
                      returnValue,
                      returnMessage);
      // A failed dispense throws here, so reaching the return always yields true; amountRest is
      // only logged.
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_REFUND_FAILURE));
      return true;
    }

    public string DepositCG()
    {
      // A fresh GUID identifies each deposit; it is passed to depositCG and returned so the caller
      // can refer to the same transaction.
      string transactionId = Guid.NewGuid().ToString();
      log.DebugFormat("DepositCG called with transactId={0}.", transactionId);
      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.depositCG(transactionId, sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("DepositCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_PAYMENT_FAILURE));
      return transactionId;
    }

    public void EnablePayinCG()
    {
      log.Debug("EnablePayinCG called.");
      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.enablePayinCG(sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("EnablePayinCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue,
                      returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_ENABLE_PAYIN_FAILURE));
    }

    public void DisablePayinCG()
    {
      log.Debug("DisablePayinCG called.");

      var sb = new System.Text.StringBuilder(256);
      var returnValue = Retry(() => CashGuardAPI.disablePayinCG(sb));
      var returnMessage = sb.ToString();

      log.DebugFormat("DisablePayinCG returns with returnValue={0}, returnMessage={1}.",
                      returnValue, returnMessage);
      CheckResult(returnValue, returnMessage, Localize.Text(Res.Msg.MSG_CASHGUARD_DISABLE_PAYIN_FAILURE));
    }

    public void Register(ICashGuardListener listener)
    {
      // Duplicates are not checked, so a listener added twice is notified twice.
      listeners.Add(listener);
    }

    public void UnRegister(ICashGuardListener listener)
    {
      // List.Remove takes out only the first matching occurrence.
      listeners.Remove(listener);
    }

    private void CheckResult(CashGuardOperationResult returnValue, string returnMessage, string description)
    {
      // Every code other than Ok becomes an exception carrying the numeric code, the localized
      // description and the device's reply text.
      if (returnValue != CashGuardOperationResult.Ok)
      {
        throw new CashControlException((int)returnValue, description, returnMessage);
      }
    }

    private void HandleStatusLevel(int amount, short status, short mode)
    {
      log.DebugFormat("CGCApiCGStatusEvent triggered with incoming parameters: amount={0}, status={1}, mode={2}", amount, status, mode);
      // ToArray takes a snapshot, so listeners may register or unregister from inside
      // HandleStatusChange without breaking the loop.
      foreach (var listener in listeners.ToArray())
      {
        // status is cast straight to CashGuardStatus; mode is only logged.
        listener.HandleStatusChange((CashGuardStatus)status, amount);
      }
    }

    private void HandleError(int errorCode, string errorText, string extInfo)
    {
      log.ErrorFormat("CGCApiCGErrorEvent triggered with incoming parameters: errorCode={0}, errorText={1}, extInfo={2}.", errorCode, errorText, extInfo);
      // After the error text is passed to UIThreadChecker, the device is reset; the reset result
      // is discarded, so a failing reset is neither shown nor thrown.
      UIThreadChecker.Invoke(() => MessageView.ShowError(Localize.Text(Res.Msg.MSG_CASHGUARD_ERROR, errorCode, errorText)));

      CashGuardOperationResult returnValue;
      string returnMessages;
      ResetCG(out returnValue, out returnMessages);
    }

    private void HandleLevelWarning(short warningType, int denomination, short numberOf, string typeString, string denominationString, string warningMessage, string extInfo)
    {
      // Pending Windows messages are pumped before the warning is handled, so other UI work and
      // events may run first.
      Application.DoEvents();
      log.DebugFormat("CGCApiCGLevelWarningEvent triggered with incoming parameters: warningType={0}, denomination={1}, numberOf={2}, typeString={3}, denominationString={4}, warningMessage={5}, extInfo={6}.",
                      warningType, denomination, numberOf, typeString, denominationString, warningMessage, extInfo);

      string warning = GetWarningMessage(warningType, denomination, numberOf, typeString);
      // Identical texts are stored once, so repeated warnings with the same type, denomination and
      // count do not pile up.
      if (!warningMessages.Contains(warning))
      {
        warningMessages.Add(warning);
      }

      // The flag is set before Invoke, so warnings arriving while a dialog is pending or shown
      // only add to the list.
      if (!warningViewIsVisible)
      {
        warningViewIsVisible = true;
        UIThreadChecker.Invoke(() =>
        {
          warningView.ShowOwnedDialog();
          // The flag is cleared only after ShowOwnedDialog returns, which lets the next warning
          // open a new dialog.
          warningViewIsVisible = false;
        });
      }
    }

    private static string GetWarningMessage(short warningType, int denomination, short numberOf, string typeString)
    {
      // Types 1 and 2 share the low-level text with denomination and count, 3 and 4 give only the
      // denomination, and any other type also adds typeString. For example, type 3 with
      // denomination 500 yields the high-level text with Currency.ToEuros(500).
      switch (warningType)
      {
        case 1:
        {
          return Localize.Text(Res.Msg.MSG_CASHGUARD_LOW_LEVEL_WARNING, Currency.ToEuros(denomination), numberOf);
        }
        case 2:
        {
          return Localize.Text(Res.Msg.MSG_CASHGUARD_LOW_LEVEL_WARNING, Currency.ToEuros(denomination), numberOf);
        }
        case 3:
        {
          return Localize.Text(Res.Msg.MSG_CASHGUARD_HIGH_LEVEL_WARNING, Currency.ToEuros(denomination));
        }
        case 4:
        {
          return Localize.Text(Res.Msg.MSG_CASHGUARD_BLOCKED_LEVEL_WARNING, Currency.ToEuros(denomination));
        }
        default:
        {
          return Localize.Text(Res.Msg.MSG_CASHGUARD_LEVEL_WARNING, Currency.ToEuros(denomination), numberOf, typeString);
        }
      }
    }

    private void HandleCashSession(short infoType, int amount, string extInfo)
    {
      // Cash-session events are only logged; listeners are not told about them.
      log.DebugFormat("CGCApiCGCashSessionEvent triggered with incoming parameters: infoType={0}, amount={1}, extInfo={2}.", infoType, amount, extInfo);
    }

    private void Wait(int ms)
    {
      // Elapsed time is the difference of two TickCount readings, which stays correct across the
      // counter's wraparound under C#'s default unchecked integer arithmetic.
      int start = Environment.TickCount;
      int diff = 0;

      while (diff < ms)
      {
        // Sleeps in 10 ms slices and pumps messages between them, so Wait(100) takes about ten
        // slices; other UI events and handlers can run during the wait.
        Thread.Sleep(MAX_RETRIES);
        Application.DoEvents();
        diff = Environment.TickCount - start;
      }
    }

    private delegate short CashGuardOperation();

    /// <summary>
    /// Busy code 1 is retried with no upper limit, with a pause of about 1000 ms between tries. Any
    /// other code except 7 is returned as it is. Code 7 is retried up to MAX_RETRIES times,
    /// about 100 ms apart, and the last code is returned. Because each command may run more than
    /// once, commands passed here must tolerate being sent again.
    /// </summary>
    private CashGuardOperationResult Retry(CashGuardOperation operation)
    {
      short rc;
      // A Busy reply is retried with no limit, so a device that stays busy keeps the caller in
      // this loop.
      while ((rc = operation()) == (short)CashGuardOperationResult.Busy)
      {
        Application.DoEvents();
        Wait(MAX_RETRIES * MAX_RETRIES * MAX_RETRIES);
      }
      var cgRc = (CashGuardOperationResult)rc;
      // Only SendFailed moves on to the bounded retry loop below.
      if (cgRc != CashGuardOperationResult.SendFailed)
      {
        return cgRc;
      }
      var retryCount = 0;
      // The operation runs before retryCount is checked, so after the first SendFailed up to 11
      // more calls are made (retryCount 0 through 10), with 100 ms waits after the first ten. Any
      // other code, Busy included, ends the loop and is returned.
      while ((rc = operation()) == (short)CashGuardOperationResult.SendFailed && retryCount < MAX_RETRIES)
      {
        Wait(MAX_RETRIES * MAX_RETRIES);
        Application.DoEvents();
        retryCount++;
      }

      return (CashGuardOperationResult)rc;
    }

    public void Dispose()
    {
      log.Debug("CG calling Dispose");
      // Only the listener list is emptied, so status events that arrive afterwards reach no
      // listener.
      this.listeners.Clear();
      log.Debug("CG end Dispose");
    }
  }
}
