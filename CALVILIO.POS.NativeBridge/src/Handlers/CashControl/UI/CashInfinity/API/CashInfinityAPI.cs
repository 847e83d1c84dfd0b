/*
 * Drives a networked cash machine for the point of sale through a web-service proxy. Each
 * operation builds a request with empty Id, SeqNo and SessionID, sends it, logs the XML response
 * and, for most calls, turns any result other than "0" into a CashControlException. A local server
 * object raises device events, cassette notices and heartbeats. Connect starts that server, sets
 * the device clock and registers the POS address for events; Disconnect undoes this in reverse
 * order. Many operations first poll the status through WaitIdle until it reads "1". Change runs
 * its request on a worker thread while the caller keeps pumping window messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using log4net;
using NativeBridge.Networking;
using Services.Cash;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API
{
    /// <summary>
    /// All fields are readonly, so an instance holds no changing state of its own; device state is
    /// read fresh from the proxy or the server on each call.
    /// </summary>
    public class CashInfinityAPI
    {
        /// <summary>
        /// Every device request goes through this proxy. Its endpoint comes from the
        /// cashinfinity.ip setting, and its timeout is the largest TimeSpan, so a call can block
        /// for as long as the device takes to answer.
        /// </summary>
        private readonly BrueBoxService proxy;
        /// <summary>
        /// Listens for what the device pushes (deposits, status changes, errors, cassette events,
        /// heartbeats). The public events below only forward subscriptions to it.
        /// </summary>
        private readonly CashInfinityServer server;
        /// <summary>
        /// Read on demand for the model, the POS IP and the POS port used to register for events; a
        /// missing key is not checked here except for the model.
        /// </summary>
        private readonly CashControlSettings settings;
        private readonly ILog log = LogManager.GetLogger(typeof(CashInfinityAPI));

        /// <summary>
        /// Only builds the proxy and the server; nothing is sent to the device until Connect.
        /// </summary>
        public CashInfinityAPI(CashControlSettings settings)
        {
            this.settings = settings;
            this.proxy = new BrueBoxService
            {
                Url = "http://" + settings["cashinfinity.ip"] + "/axis2/services/BrueBoxService",
                Timeout = TimeSpan.MaxValue
            };
            this.server = new CashInfinityServer(settings);
        }

        /// <summary>
        /// Computed on every access, so a bad cashinfinity.model value throws ArgumentException
        /// each time Collect, CollectAll, ClearCoinsDevice or the unlock methods read it. The check
        /// ignores case, so "CI5" and "ci5" both give CI5; a missing key gives CI10.
        /// </summary>
        public MachineType Type => settings.ContainsKey("cashinfinity.model") ? (new Func<string, MachineType>((string model) =>
        {
            if (!model.ToLower().IsIn(new[]
            {
                "ci10",
                "ci5"
            }))
                throw new ArgumentException(Localize.Text(Msg.MSG_CASHINFINITY_INVALID_MODEL_TYPE));
            return model.ToLower() == "ci10" ? MachineType.CI10 : MachineType.CI5;
        }))(settings["cashinfinity.model"]) : MachineType.CI10;

        /// <summary>
        /// Add and remove go straight to the server, so handlers attached here are raised on
        /// whatever thread the server raises them.
        /// </summary>
        public event Action<decimal> OnAmountDeposited
        {
            add => this.server.OnAmountDeposited += value;
            remove => this.server.OnAmountDeposited -= value;
        }

        public event Action<string> OnDeviceStatusChanged
        {
            add => this.server.OnDeviceStatusChanged += value;
            remove => this.server.OnDeviceStatusChanged -= value;
        }

        public event Action<string, string> OnDeviceError
        {
            add => this.server.OnDeviceError += value;
            remove => this.server.OnDeviceError -= value;
        }

        public event Action OnCassetteInserted
        {
            add => this.server.OnCassetteInserted += value;
            remove => this.server.OnCassetteInserted -= value;
        }

        /// <summary>
        /// Order matters: the server is started before RegisterEvents sends the POS IP and port to
        /// the device. If SyncTime throws, event registration is skipped.
        /// </summary>
        public void Connect()
        {
            this.server.Start();
            this.SyncTime();
            this.RegisterEvents();
        }

        /// <summary>
        /// Sends the local clock to the device. A non-"0" result throws.
        /// </summary>
        private void SyncTime()
        {
            this.log.Debug("CashInfinity: Ejecutando AdjustTimeRequest...");
            DateTime now = DateTime.Now;
            AdjustTimeRequestType request = new AdjustTimeRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            // Fields are sent as plain integer strings with no zero padding; 5 March at 09:07:03
            // becomes day "5", month "3", hour "9", minute "7", second "3".
            request.Date = new AdjustTimeDateType() {day = now.Day.ToString(), month = now.Month.ToString(), year = now.Year.ToString()};
            request.Time = new AdjustTimeTimeType() {hour = now.Hour.ToString(), minute = now.Minute.ToString(), second = now.Second.ToString()};
            AdjustTimeResponseType timeResponseType = this.proxy.AdjustTimeOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de AdjustTimeRequest: {0}", timeResponseType.ToXml());
            // Returns only on result "0"; any other result falls through to the throw.
            if (!(timeResponseType.result != "0"))
                return;
            throw new CashControlException(timeResponseType.result, DeviceStatus.GetErrorDescription(timeResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_REGISTER_EVENTS_NOT_COMPLETED, DeviceStatus.GetErrorDescription(timeResponseType.result)), null);
        }

        /// <summary>
        /// If UnregisterEvents throws, server.Stop is not reached and the server keeps running.
        /// </summary>
        public void Disconnect()
        {
            this.UnregisterEvents();
            this.server.Stop();
        }

        /// <summary>
        /// Asks the device for an amount and blocks the caller until the device answers, a
        /// communication error occurs or forceAbort returns true. A positive quantity reads the
        /// cash entry of type "1" and a negative one reads type "2". The result goes to
        /// onOperationCancelled on result "1", or to onOperationCompleted otherwise, unless one of
        /// the throws below is reached.
        /// </summary>
        public void Change(decimal quantity, Action<CashControlResult> onOperationCompleted, Action<CashControlResult> onOperationCancelled, Func<bool> forceAbort)
        {
            this.log.Debug("CashInfinity: Ejecutando ChangeRequest...");
            // Waits on the caller thread first, so a machine that stays busy throws here before
            // any worker is queued.
            this.WaitIdle();
            ChangeResponseType response = null;
            Exception communicationError = null;
            // The worker writes only response or communicationError. The polling loop below reads
            // these captured locals to know when the request has finished.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    this.WaitIdle();
                    ChangeRequestType request = new ChangeRequestType();
                    request.Id = string.Empty;
                    // The amount is sent in cents as a string; a negative quantity gives a
                    // negative amount string.
                    request.Amount = Currency.ToCents(quantity).ToString();
                    request.Cash = null;
                    request.ForeignCurrency = null;
                    request.SessionID = string.Empty;
                    request.SeqNo = string.Empty;
                    request.Option = new CashinOptionType() {type = "0"};
                    response = this.proxy.ChangeOperation(request);
                }
                catch (Exception ex)
                {
                    communicationError = ex;
                }
            });
            // Polls every 50 ms and calls Application.DoEvents each round, so the UI keeps
            // processing messages while the proxy call is pending.
            for (; response == null && communicationError == null && !forceAbort(); Application.DoEvents())
                Thread.Sleep(50);
            // forceAbort is called again here. When it returns true, the proxy is aborted and the
            // method returns without calling either callback.
            if (forceAbort())
            {
                this.proxy.Abort();
            }
            else
            {
                // A worker exception becomes a CashControlException with code "Communication", and
                // the original exception is kept as the inner exception.
                if (communicationError != null)
                    throw new CashControlException("Communication", Localize.Text(Msg.MSG_CASHINFINITY_TRANSACTION_NOT_COMPLETED), communicationError.Message, communicationError);
                this.log.DebugFormat("CashInfinity: Resultado de ChangeRequest: {0}", response.ToXml());
                // The sign of the requested quantity picks which cash entry of the response holds
                // the money moved. Single throws if the response has no entry of that type, or
                // more than one.
                string operationType = quantity < 0M ? "2" : "1";
                // Sums Piece times fv over that entry (an absent Denomination array counts as 0)
                // and converts the total with Currency.ToEuros.
                decimal cash = Currency.ToEuros(((IEnumerable<DenominationType>) response.Cash.Single<CashType>(x => x.type == operationType).Denomination ?? new DenominationType[0]).Sum<DenominationType>(x => int.Parse(x.Piece) * int.Parse(x.fv)));
                // ManualDeposit is divided by 100 explicitly, so "250" adds 2.50 to the counted
                // cash; null or empty adds nothing.
                decimal totalValue = (string.IsNullOrEmpty(response.ManualDeposit) ? 0M : int.Parse(response.ManualDeposit) / 100M) + cash;
                // Result "1" reports the amount gathered so far to onOperationCancelled and does
                // not throw.
                if (response.result == "1")
                    onOperationCancelled(new CashControlResult(totalValue));
                else if (response.result == "10")
                {
                    // On result "10" for a positive request, the gathered totalValue is sent back
                    // through a nested Change with a negated amount, no-op callbacks and no abort.
                    // The method then throws regardless.
                    if (operationType == "1")
                        this.Change(-totalValue, x => { }, x => { }, () => false);
                    throw new CashControlException(response.result, DeviceStatus.GetErrorDescription(response.result), Localize.Text(Msg.MSG_CASHINFINITY_TRANSACTION_NOT_COMPLETED), null);
                }
                else
                {
                    // Any other result needs status code "1" or "19". Every other status throws,
                    // even though the response arrived.
                    if (response.Status.Code != "1" && response.Status.Code != "19")
                        throw new CashControlException(string.Format("Status: {0}", response.Status.Code), DeviceStatus.GetStatusDescription(response.Status.Code), Localize.Text(Msg.MSG_CASHINFINITY_DEVICES_INVALID_STATE, DeviceStatus.GetStatusDescription(response.Status.Code)), null);
                    bool isNegativeAmount = operationType == "2";
                    // A negative request is reported as a negative total, so callers get back the
                    // same sign they asked for.
                    onOperationCompleted(new CashControlResult(isNegativeAmount ? -totalValue : totalValue));
                }
            }
        }

        /// <summary>
        /// Throws on a non-"0" result before waiting. On success it blocks until the status reads
        /// "1", or throws after the default 30 s.
        /// </summary>
        public void Reset()
        {
            this.log.Debug("CashInfinity: Ejecutando ResetRequest...");
            ResetRequestType request = new ResetRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            ResetResponseType resetResponseType = this.proxy.ResetOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de ResetRequest: {0}", resetResponseType.ToXml());
            if (resetResponseType.result != "0")
                throw new CashControlException(resetResponseType.result, DeviceStatus.GetErrorDescription(resetResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_RESET_NOT_COMPLETED), null);
            // Ensures Reset returns only once the device reports status "1".
            this.WaitIdle();
        }

        /// <summary>
        /// Cancels a running Change on the device; it does not touch the polling loop in Change
        /// itself.
        /// </summary>
        public void CancelChange()
        {
            this.log.Debug("CashInfinity: Ejecutando ChangeCancelRequest...");
            ChangeCancelRequestType request = new ChangeCancelRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            ChangeCancelResponseType changeCancelResponseType = this.proxy.ChangeCancelOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de ChangeCancelRequest: {0}", changeCancelResponseType.ToXml());
            // Resends the cancel for as long as the device answers "11". There is no attempt
            // limit, so this loops until some other result comes back.
            while (changeCancelResponseType.result == "11")
            {
                this.log.DebugFormat("CashInfinity: La máquina no se encontraba preparada. Se intentará cancelar de nuevo la operación.");
                request = new ChangeCancelRequestType();
                request.Id = string.Empty;
                request.SeqNo = string.Empty;
                request.SessionID = string.Empty;
                changeCancelResponseType = this.proxy.ChangeCancelOperation(request);
                // The 500 ms pause follows each resend, so the first retry goes out immediately
                // after the first "11".
                Thread.Sleep(TimeSpan.FromMilliseconds(500.0));
            }
            if (changeCancelResponseType.result != "0")
                throw new CashControlException(changeCancelResponseType.result, DeviceStatus.GetErrorDescription(changeCancelResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_TRANSACTION_CANCELLATION_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Opens a deposit session on the device after waiting for status "1"; EndCashin or
        /// CancelCashin closes it.
        /// </summary>
        public void AddCashin()
        {
            this.log.Debug("CashInfinity: Ejecutando StartCashInRequest...");
            this.WaitIdle();
            StartCashinRequestType request = new StartCashinRequestType();
            request.Id = string.Empty;
            request.Option = new CashinOptionType() {type = "0"};
            request.SessionID = string.Empty;
            request.SeqNo = string.Empty;
            StartCashinResponseType startCashinResponseType = this.proxy.StartCashinOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de StartCashInRequest: {0}", startCashinResponseType.ToXml());
            if (startCashinResponseType.result != "0")
                throw new CashControlException(startCashinResponseType.result, DeviceStatus.GetErrorDescription(startCashinResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_START_ADD_CHANGE_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Unlike AddCashin, it does not wait for status "1" before sending.
        /// </summary>
        public void EndCashin()
        {
            this.log.Debug("CashInfinity: Ejecutando EndCashinRequest...");
            EndCashinRequestType request = new EndCashinRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            EndCashinResponseType endCashinResponseType = this.proxy.EndCashinOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de EndCashinRequest: {0}", endCashinResponseType.ToXml());
            if (endCashinResponseType.result != "0")
                throw new CashControlException(endCashinResponseType.result, DeviceStatus.GetErrorDescription(endCashinResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_END_ADD_CHANGE_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Same retry pattern as CancelChange: it resends while the result is "11", then requires
        /// "0".
        /// </summary>
        public void CancelCashin()
        {
            this.log.Debug("CashInfinity: Ejecutando CancelCashinRequest...");
            CashinCancelRequestType request = new CashinCancelRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            CashinCancelResponseType cashinCancelResponseType = this.proxy.CashinCancelOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de CancelCashinRequest: {0}", cashinCancelResponseType.ToXml());
            while (cashinCancelResponseType.result == "11")
            {
                this.log.DebugFormat("CashInfinity: La máquina no se encontraba preparada. Se intentará cancelar de nuevo la operación.");
                request = new CashinCancelRequestType();
                request.Id = string.Empty;
                request.SeqNo = string.Empty;
                request.SessionID = string.Empty;
                cashinCancelResponseType = this.proxy.CashinCancelOperation(request);
                Thread.Sleep(TimeSpan.FromMilliseconds(500.0));
            }
            if (cashinCancelResponseType.result != "0")
                throw new CashControlException(cashinCancelResponseType.result, DeviceStatus.GetErrorDescription(cashinCancelResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_CANCEL_ADD_CHANGE_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Reads the device inventory and returns one entry per denomination, sorted by ascending
        /// value.
        /// </summary>
        public DenominationStatus[] GetDenominationStatus()
        {
            this.log.Debug("CashInfinity: Ejecutando CreateInventoryRequest...");
            this.WaitIdle();
            InventoryRequestType request = new InventoryRequestType();
            request.Id = string.Empty;
            request.Option = new InventoryOptionType() {type = "0"};
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            InventoryResponseType inventoryResponseType = this.proxy.InventoryOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de CreateInventoryRequest: {0}", inventoryResponseType.ToXml());
            if (inventoryResponseType.result != "0")
                throw new CashControlException(inventoryResponseType.result, DeviceStatus.GetErrorDescription(inventoryResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_INVENTORY_NOT_COMPLETED), null);
            // Cash type "3" supplies the denominations reported; a missing entry gives an empty
            // array, but SingleOrDefault throws if the type appears twice.
            DenominationType[] denominations = inventoryResponseType.Cash.SingleOrDefault<CashType>(x => x.type == "3")?.Denomination ?? new DenominationType[0];
            // Cash type "4" supplies the dispensable piece counts, matched to type "3" entries by
            // fv.
            DenominationType[] dispensableDenominations = inventoryResponseType.Cash.SingleOrDefault<CashType>(x => x.type == "4")?.Denomination ?? new DenominationType[0];
            // Entries whose fv is "0" are dropped before conversion.
            return ((IEnumerable<DenominationType>) denominations).Where<DenominationType>(d => d.fv != "0").Select<DenominationType, DenominationStatus>(d =>
            {
                decimal denominationValue = Currency.ToEuros(int.Parse(d.fv));
                DenominationType denominationType = dispensableDenominations.SingleOrDefault<DenominationType>(x => x.fv == d.fv);
                int dispensablePieces = denominationType != null ? int.Parse(denominationType.Piece) : 0;
                // With fv "200", Piece "15" under type "3" and Piece "10" under type "4", the
                // status gets 10 dispensable pieces and 15 - 10 = 5 as the other count. A value
                // missing from type "4" counts as 0 dispensable pieces.
                int piecesCount = int.Parse(d.Piece) - dispensablePieces;
                return new DenominationStatus(denominationValue, dispensablePieces, piecesCount);
            }).OrderBy<DenominationStatus, decimal>(x => x.Value).ToArray<DenominationStatus>();
        }

        /// <summary>
        /// Polls the status every 500 ms until it reads "1" or the waited time reaches the timeout.
        /// Only sleep time is counted, not the time each request takes.
        /// </summary>
        public void WaitIdle(int timeoutSeconds = 30)
        {
            this.log.Debug("Esperando mientras la máquina esta ocupada...");
            int timeoutMs = timeoutSeconds * 1000;
            int waitedMs = 0;
            string statusCode;
            while (true)
            {
                statusCode = this.GetStatusCode();
                // With the default 30 s, polls happen at 0, 500, … 30000 ms counted, which is 61
                // requests at most. A timeout of 0 makes a single request.
                if (statusCode == "1" || waitedMs >= timeoutMs)
                    break;
                waitedMs += 500;
                Thread.Sleep(TimeSpan.FromMilliseconds(500.0));
            }
            this.log.DebugFormat("Terminada espera después de {0} ms. Status Code: {1}", waitedMs, statusCode);
            // Returns when the last status read is "1"; otherwise it throws, with the last status
            // code in the message.
            if (!(statusCode != "1"))
                return;
            throw new CashControlException(string.Format("Status: {0}", statusCode), DeviceStatus.GetStatusDescription(statusCode), Localize.Text(Msg.MSG_CASHINFINITY_NOT_IDLE_STATUS, DeviceStatus.GetStatusDescription(statusCode)), null);
        }

        /// <summary>
        /// A single status read; any code other than "1", including an unknown one, counts as busy.
        /// </summary>
        public bool IsBusy()
        {
            return this.GetStatusCode() != "1";
        }

        /// <summary>
        /// Unlike the other calls, the response result is not checked; only Status.Code is
        /// returned, so a response without Status throws NullReferenceException.
        /// </summary>
        public string GetStatusCode()
        {
            StatusRequestType request = new StatusRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.Option = new StatusOptionType() {type = "0"};
            request.RequireVerification = new RequireVerificationType() {type = "0"};
            request.SessionID = string.Empty;
            StatusResponseType statusResponseType = this.proxy.GetStatus(request);
            return statusResponseType.Status.Code;
        }

        /// <summary>
        /// Dispenses the given denominations after waiting for status "1". Each denomination is
        /// converted through ToDenominationType and sent as cash type "2".
        /// </summary>
        public void Cashout(IEnumerable<Denomination> denominations)
        {
            this.log.Debug("CashInfinity: Ejecutando CashoutRequest...");
            this.WaitIdle();
            CashoutRequestType request = new CashoutRequestType();
            request.Id = string.Empty;
            request.SessionID = string.Empty;
            request.SeqNo = string.Empty;
            // The denomination sequence is enumerated once, here, when the request is built.
            request.Cash = new CashType()
            {
                Denomination = denominations.Select<Denomination, DenominationType>(x => x.ToDenominationType()).ToArray<DenominationType>(),
                type = "2"
            };
            CashoutResponseType cashoutResponseType = this.proxy.CashoutOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de CashoutRequest: {0}", cashoutResponseType.ToXml());
            if (cashoutResponseType.result != "0")
                throw new CashControlException(cashoutResponseType.result, DeviceStatus.GetErrorDescription(cashoutResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_CASHOUT_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Tells the device which POS IP and port to send events to, using the pos-ip and pos-port
        /// settings. Connect and EnsureDeviceIsConnected call it.
        /// </summary>
        private void RegisterEvents()
        {
            this.log.Debug("CashInfinity: Ejecutando RegisterEventRequest...");
            RegisterEventRequestType request = new RegisterEventRequestType();
            request.Id = string.Empty;
            request.Url = settings["cashinfinity.pos-ip"];
            request.Port = settings["cashinfinity.pos-port"];
            request.SeqNo = string.Empty;
            RegisterEventResponseType registerEventResponseType = this.proxy.RegisterEventOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de RegisterEventRequest: {0}", registerEventResponseType.ToXml());
            if (registerEventResponseType.result != "0")
                throw new CashControlException(registerEventResponseType.result, DeviceStatus.GetErrorDescription(registerEventResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_REGISTER_EVENTS_NOT_COMPLETED, DeviceStatus.GetErrorDescription(registerEventResponseType.result)), null);
        }

        /// <summary>
        /// Sends the same IP and port as RegisterEvents so the device can match the earlier
        /// registration.
        /// </summary>
        private void UnregisterEvents()
        {
            this.log.Debug("CashInfinity: Ejecutando UnRegisterEventRequest...");
            UnRegisterEventRequestType request = new UnRegisterEventRequestType();
            request.Id = string.Empty;
            request.Url = settings["cashinfinity.pos-ip"];
            request.Port = settings["cashinfinity.pos-port"];
            request.SeqNo = string.Empty;
            UnRegisterEventResponseType eventResponseType = this.proxy.UnRegisterEventOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de UnRegisterEventRequest: {0}", eventResponseType.ToXml());
            if (eventResponseType.result != "0")
                throw new CashControlException(eventResponseType.result, DeviceStatus.GetErrorDescription(eventResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_UNREGISTER_EVENTS_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Sends a collect request after waiting for status "1". With amountToKeep null, Partial is
        /// "2" and the keep list is empty. With a value, Partial is "1" and the list comes from
        /// GetDenominationsToKeep, even when that list ends up empty.
        /// </summary>
        public void Collect(DenominationStatus[] currentDenominations, decimal? amountToKeep)
        {
            this.log.Debug("CashInfinity: Ejecutando CollectRequest...");
            this.WaitIdle();
            DenominationType[] denominationsToKeep = this.GetDenominationsToKeep(currentDenominations, amountToKeep);
            // The Partial type depends only on whether amountToKeep is present, not on what
            // GetDenominationsToKeep returns.
            string partialType = amountToKeep.HasValue ? "1" : "2";
            CollectRequestType request = new CollectRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            // The option is "0" for the CI5 model and "1" for CI10; CollectAll and
            // ClearCoinsDevice use the same rule.
            request.Option = new CollectOptionType() {type = this.Type == MachineType.CI5 ? "0" : "1"};
            request.RequireVerification = new RequireVerificationType() {type = "0"};
            request.Mix = new CollectOptionType() {type = "0"};
            request.Partial = new CollectPartialType() {type = partialType};
            request.IFCassette = new CollectOptionType() {type = "0"};
            request.Cash = new CashType() {Denomination = denominationsToKeep, type = "5"};
            CollectResponseType collectResponseType = this.proxy.CollectOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de CollectRequest: {0}", collectResponseType.ToXml());
            if (collectResponseType.result != "0")
                throw new CashControlException(collectResponseType.result, DeviceStatus.GetErrorDescription(collectResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_COLLECT_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Turns a target amount to keep into per-denomination piece counts to keep. It works out
        /// how much must leave, picks those pieces greedily, then subtracts them from each
        /// denomination's ChangePieces.
        /// </summary>
        private DenominationType[] GetDenominationsToKeep(
            DenominationStatus[] currentDenominations,
            decimal? amountToKeep)
        {
            if (!amountToKeep.HasValue)
                return new DenominationType[0];
            // amountToCollect is the change total minus the amount to keep; with a total of 8.00
            // and 5.00 to keep it is 3.00.
            decimal currentChangeCashAmount = currentDenominations.Sum<DenominationStatus>(x => x.TotalChangeAmount);
            decimal amountToCollect = currentChangeCashAmount - amountToKeep.Value;
            // Keeping as much as, or more than, is there leaves nothing to collect; this is only
            // logged as a warning, and an empty list is returned.
            if (amountToCollect <= 0M)
            {
                this.log.WarnFormat("No se puede enviar nada a los cajones de recaudación. En los cajones de cambio hay {0:c} y se quiere mantener {1:c}", currentChangeCashAmount, amountToKeep.Value);
                return new DenominationType[0];
            }
            // Pieces are paired as (Value, ChangePieces), so only ChangePieces are offered for
            // collection.
            Tuple<decimal, int>[] denominationsToCollect = CashInfinityAPI.GetDenominationsToCollect(currentDenominations.Select<DenominationStatus, Tuple<decimal, int>>(x => Tuple.Create<decimal, int>(x.Value, x.ChangePieces)).ToArray<Tuple<decimal, int>>(), amountToCollect);
            decimal collectedAmount = denominationsToCollect.Sum<Tuple<decimal, int>>(x => x.Item1 * x.Item2);
            // The greedy pick can fall short of the target; this is only logged, and the shortfall
            // stays in the machine.
            if (collectedAmount != amountToCollect)
                this.log.WarnFormat("No se ha recolectado toda la cantidad que era necesaria enviar a los cajones de recaudación. Cant. requerida: {0:c}, Cant. recolectada: {1:c}", amountToCollect, collectedAmount);
            // Each entry carries the pieces to keep, ChangePieces minus the pieces collected. With
            // 3 x 2.00 and 4 x 0.50 and 3.00 to collect, it keeps 2 x 2.00 and 2 x 0.50. devid is
            // "2" below 5 and "1" otherwise. Single throws if two statuses share a value.
            return denominationsToCollect.Select<Tuple<decimal, int>, DenominationType>(x => new DenominationType()
            {
                devid = x.Item1 < 5M ? "2" : "1",
                fv = Currency.ToCents(x.Item1).ToString(),
                Piece = (currentDenominations.Single<DenominationStatus>(d => d.Value == x.Item1).ChangePieces - x.Item2).ToString(),
                Status = "0",
                cc = "EUR"
            }).ToArray<DenominationType>();
        }

        /// <summary>
        /// Greedy split by value: from the highest value down, takes as many pieces as fit in what
        /// is left, up to the pieces available. The output has one entry per input, in descending
        /// value order, and includes zero-piece entries.
        /// </summary>
        public static Tuple<decimal, int>[] GetDenominationsToCollect(
            IEnumerable<Tuple<decimal, int>> availableCoins,
            decimal amountToCollect)
        {
            // Precondition: the amount cannot exceed the sum of value times pieces, or
            // Check.Require fails before any work is done.
            Check.Require(amountToCollect <= availableCoins.Sum<Tuple<decimal, int>>(x => x.Item1 * x.Item2), "La cantidad a recolectar no puede ser mayor que el dinero disponible");
            // Sorted ascending and then reversed, so equal values keep the reverse of their input
            // order.
            Tuple<decimal, int>[] coinsByValueDescending = availableCoins.OrderBy<Tuple<decimal, int>, decimal>(x => x.Item1).Reverse<Tuple<decimal, int>>().ToArray<Tuple<decimal, int>>();
            List<Tuple<decimal, int>> denominationsToCollect = new List<Tuple<decimal, int>>();
            foreach (Tuple<decimal, int> coin in coinsByValueDescending)
            {
                // Greedy can miss an exact total. For 1 x 0.50 and 3 x 0.20 with 0.60 to collect,
                // 0.50 takes 1 piece, leaving 0.10, and 0.20 takes trunc(0.10 / 0.20) = 0. The
                // result is 0.50, although 3 x 0.20 would have made 0.60.
                int pieces = Math.Min((int) Math.Truncate(amountToCollect / coin.Item1), coin.Item2);
                denominationsToCollect.Add(Tuple.Create<decimal, int>(coin.Item1, pieces));
                amountToCollect -= pieces * coin.Item1;
            }
            return denominationsToCollect.ToArray();
        }

        /// <summary>
        /// Reads the inventory first, then waits for status "1", then sends a collect of type "5"
        /// listing each denomination with its current ChangePieces. No Partial type is set, unlike
        /// Collect.
        /// </summary>
        public void CollectAll()
        {
            // GetDenominationStatus already waits for status "1", so two waits run before the
            // collect request.
            DenominationStatus[] denominationStatuses = this.GetDenominationStatus();
            this.log.Debug("CashInfinity: Ejecutando CollectRequest with denominations...");
            this.WaitIdle();
            CollectRequestType request = new CollectRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            request.Option = new CollectOptionType() {type = this.Type == MachineType.CI5 ? "0" : "1"};
            request.RequireVerification = new RequireVerificationType() {type = "0"};
            request.Mix = new CollectOptionType() {type = "0"};
            request.IFCassette = new CollectOptionType() {type = "0"};
            request.Cash = new CashType()
            {
                Denomination = denominationStatuses.Select<DenominationStatus, DenominationType>(x => new DenominationType()
                {
                    devid = x.Value < 5M ? "2" : "1",
                    fv = Currency.ToCents(x.Value).ToString(),
                    Piece = x.ChangePieces.ToString(),
                    Status = "0",
                    cc = "EUR"
                }).ToArray<DenominationType>(),
                type = "5"
            };
            CollectResponseType collectResponseType = this.proxy.CollectOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de CollectRequest: {0}", collectResponseType.ToXml());
            if (collectResponseType.result != "0")
                throw new CashControlException(collectResponseType.result, DeviceStatus.GetErrorDescription(collectResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_COLLECT_NOT_COMPLETED), null);
        }

        /// <summary>
        /// A collect with COFBClearOption "1", cash type "9" and no denominations. Any non-"0"
        /// result throws with its own message.
        /// </summary>
        public void ClearCoinsDevice()
        {
            this.log.Debug("CashInfinity: Ejecutando CollectRequest...");
            this.WaitIdle();
            CollectRequestType request = new CollectRequestType();
            request.Id = string.Empty;
            request.SeqNo = string.Empty;
            request.SessionID = string.Empty;
            request.Option = new CollectOptionType() {type = this.Type == MachineType.CI5 ? "0" : "1"};
            request.RequireVerification = new RequireVerificationType() {type = "0"};
            request.Mix = new CollectOptionType() {type = "0"};
            request.IFCassette = new CollectOptionType() {type = "0"};
            request.COFBClearOption = new CollectOptionType() {type = "1"};
            request.Cash = new CashType() {Denomination = new DenominationType[0], type = "9"};
            CollectResponseType collectResponseType = this.proxy.CollectOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de CollectRequest: {0}", collectResponseType.ToXml());
            if (collectResponseType.result != "0")
                throw new CashControlException(collectResponseType.result, DeviceStatus.GetErrorDescription(collectResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_CLEAR_COINS_DEVICE_NOT_COMPLETED), null);
        }

        /// <summary>
        /// On CI5 it sends an unlock with option "2". On CI10 it runs ClearCoinsDevice instead,
        /// which waits for status "1" a second time.
        /// </summary>
        public void UnlockCoinsDevice()
        {
            this.log.Debug("CashInfinity: Ejecutando UnlockRequest type=1...");
            this.WaitIdle();
            if (this.Type == MachineType.CI5)
                this.UnlockDevice("2");
            else
                this.ClearCoinsDevice();
        }

        /// <summary>
        /// On CI5 it sends an unlock with option "1". On CI10 it shows a view that follows server
        /// status and cassette events.
        /// </summary>
        public void UnlockBillsDevice()
        {
            this.log.Debug("CashInfinity: Ejecutando UnlockRequest type=2...");
            this.WaitIdle();
            if (this.Type == MachineType.CI5)
            {
                this.UnlockDevice("1");
            }
            else
            {
                // The view is disposed at the end of the using block, after its handlers are
                // removed.
                using (OpenBillDeviceView openBillDeviceView = new OpenBillDeviceView())
                {
                    // Handlers are attached before Show, so events raised while the view is up
                    // reach it.
                    this.server.OnDeviceStatusChanged += new Action<string>(openBillDeviceView.UpdateStatus);
                    this.server.OnCassetteOpened += new Action(openBillDeviceView.BillDeviceOpened);
                    this.server.OnCassetteInserted += new Action(openBillDeviceView.BillDeviceInserted);
                    openBillDeviceView.Show(Localize.Text(Msg.MSG_OPENING_BILL_CASSETTE));
                    // Removing with new delegates works because C# delegate equality compares
                    // target and method. If Show throws, these lines are skipped and the handlers
                    // stay attached to the server.
                    this.server.OnDeviceStatusChanged -= new Action<string>(openBillDeviceView.UpdateStatus);
                    this.server.OnCassetteOpened -= new Action(openBillDeviceView.BillDeviceOpened);
                    this.server.OnCassetteInserted -= new Action(openBillDeviceView.BillDeviceInserted);
                }
            }
        }

        /// <summary>
        /// Sends one unlock request with the given option type; callers pass "1" or "2". It does
        /// not wait for status "1" itself.
        /// </summary>
        private void UnlockDevice(string type)
        {
            UnLockUnitRequestType request = new UnLockUnitRequestType();
            request.Id = string.Empty;
            request.SessionID = string.Empty;
            request.SeqNo = string.Empty;
            request.Option = new UnLockUnitOptionType() {type = type};
            UnLockUnitResponseType unLockUnitResponseType = this.proxy.UnLockUnitOperation(request);
            this.log.DebugFormat("CashInfinity: Resultado de UnlockRequest: {0}", unLockUnitResponseType.ToXml());
            if (unLockUnitResponseType.result != "0")
                throw new CashControlException(unLockUnitResponseType.result, DeviceStatus.GetErrorDescription(unLockUnitResponseType.result), Localize.Text(Msg.MSG_CASHINFINITY_OPEN_DEVICE_NOT_COMPLETED), null);
        }

        /// <summary>
        /// Does nothing if the server saw a heartbeat under 40 s ago. Otherwise it re-registers for
        /// events and waits up to 30 s for a heartbeat newer than 30 s, then throws DISCONNECTED.
        /// </summary>
        public void EnsureDeviceIsConnected()
        {
            if (this.server.SecondsSinceLastHeartBeat < 40)
                return;
            this.log.Warn("No se ha recibido el latido desde CashInfinity, se intentará reconectar el socket.");
            // Unregister runs before register. If it throws, RegisterEvents is not attempted and
            // that exception propagates instead of DISCONNECTED.
            this.UnregisterEvents();
            this.RegisterEvents();
            DateTime now = SystemTime.Now();
            // Uses SystemTime.Now for the 30 s window and checks the heartbeat continuously, with
            // no pause between checks.
            while ((SystemTime.Now() - now).TotalSeconds < 30.0)
            {
                if (this.server.SecondsSinceLastHeartBeat < 30)
                {
                    this.log.Debug("HearBeat detectado nuevamente");
                    return;
                }
            }
            // Reached only when no fresh heartbeat arrives within the 30 s window.
            throw new CashControlException("DISCONNECTED", Localize.Text(Msg.MSG_CASHINFINITY_SOCKET_DISCONNECTED), "", null);
        }
    }
}
