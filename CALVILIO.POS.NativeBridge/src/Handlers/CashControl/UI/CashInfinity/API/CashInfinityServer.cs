/*
 * Runs a TCP listener that receives XML event messages from a CashInfinity cash device and turns
 * them into .NET events for the rest of the application. Start opens the listener and a background
 * thread that accepts connections until Stop signals exitEvent. Each accepted connection is
 * handled on a pool task by GotContext, which accepts only the configured device address, splits
 * the byte stream into zero-terminated ASCII messages and passes each one to Handle. Handle sends
 * the parsed document to every handler, and those handlers raise events, record heartbeat time or
 * show a warning dialog. The listener field doubles as the running flag, so it is null before
 * Start and after the accept thread ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API
{
    /// <summary>
    /// Owns one listener and one accept thread, so Start is meant to be paired with a single Stop.
    /// </summary>
    public class CashInfinityServer
    {
        #region Constants and fields

        public const int SECONDS_BETWEEN_HEART_BEATS = 20;
        private readonly ILog log = LogManager.GetLogger(typeof(CashInfinityServer));
        /// <summary>
        /// Status codes that carry a running deposit amount; they are compared as strings exactly
        /// as they appear in the XML.
        /// </summary>
        private const string STATUS_CODE_DEPOSIT_WAIT = "3";
        private const string STATUS_CODE_DEPOSIT_COUNTING = "4";
        private const string STATUS_CODE_CALCREPLENISH = "17";

        private TcpListener tcpListener;
        private Thread serverThread;
        /// <summary>
        /// Set only by Stop; the accept loop exits when WaitAny returns this handle.
        /// </summary>
        private readonly AutoResetEvent exitEvent;
        /// <summary>
        /// Auto-reset, so each Set releases one waiting client read loop, and a Set with no reader
        /// waiting stays signalled for the next reader that waits.
        /// </summary>
        private readonly AutoResetEvent killClientEvent;
        private readonly CashControlSettings settings;

        #endregion

        #region Events

        /// <summary>
        /// Each event starts with an empty handler, so handlers can invoke it directly even when
        /// nobody has subscribed.
        /// </summary>
        public event Action<decimal> OnAmountDeposited = _ => { };
        public event Action<string> OnDeviceStatusChanged = _ => { };
        public event Action<string, string> OnDeviceError = (_, __) => { };
        public event Action OnCassetteInserted = () => { };
        public event Action OnCassetteOpened = () => { };

        /// <summary>
        /// Starts at construction time, so before the first heartbeat the elapsed count runs from
        /// when the server was created.
        /// </summary>
        private DateTime LastHeartBeat { get; set; } = SystemTime.Now();

        /// <summary>
        /// Cast truncates, so 20.9 elapsed seconds read as 20.
        /// </summary>
        public int SecondsSinceLastHeartBeat => (int)(SystemTime.Now() - LastHeartBeat).TotalSeconds;

        #endregion
        
        #region Constructors

        public CashInfinityServer(CashControlSettings settings)
        {
            this.settings = settings;

            exitEvent = new AutoResetEvent(false);
            killClientEvent = new AutoResetEvent(false);
        }

        #endregion

        #region Public methods

        public void Start()
        {
            log.Debug("Iniciando servidor para escuchar eventos de CashInfinity");

            // The port comes from settings and int.Parse throws if it is missing or not numeric,
            // before any thread starts.
            tcpListener = new TcpListener(IPAddress.Any, int.Parse(settings["cashinfinity.pos-port"]));
            tcpListener.Start();

            serverThread = new Thread(_ =>
            {
                WaitHandle[] waitHandles;
                int index;

                // Each pass begins one asynchronous accept and blocks until either that accept
                // completes or exitEvent is set; a completed accept loops round to start the next
                // one, while GotContext handles the connection.
                do
                {
                    var asyncResult = tcpListener.BeginAcceptTcpClient(GotContext, null);

                    waitHandles = new WaitHandle[] { asyncResult.AsyncWaitHandle, exitEvent };
                    index = WaitHandle.WaitAny(waitHandles);
                }
                while (waitHandles[index] != exitEvent);

                // Clearing the field after stopping is what Stop checks to confirm the thread
                // finished, and GotContext treats null as shutdown.
                tcpListener.Stop();
                tcpListener = null;
            })
            {
                Name = "Ágora - CashInfinityServer",
                IsBackground = true
            };

            serverThread.Start();
        }

        public void DisconnectClient()
        {
            // Ends one active client read loop; the device can then reconnect through the
            // still-running accept loop.
            killClientEvent.Set();
        }

        public void Stop()
        {
            log.Debug("Parando servidor para escucha de eventos de CashInfinity");

            // Not started or already stopped: nothing to signal.
            if (tcpListener == null) return;

            exitEvent.Set();
            // Also releases a client read loop blocked on its read, so connection tasks end with
            // the server.
            killClientEvent.Set();

            // Waits up to 30 seconds for the accept loop to see exitEvent, stop the listener and
            // clear the field.
            if (!serverThread.Join(TimeSpan.FromSeconds(30)))
                throw new TimeoutException("No ha sido posible detener la hebra de recepción de eventos de CashInfinity tras 30 segundos");

            if (tcpListener != null)
                throw new TimeoutException("No ha sido posible detener la hebra de recepción de eventos de CashInfinity");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Accept callback; the work is moved to a pool task so the accept thread can go straight
        /// back to waiting.
        /// </summary>
        private void GotContext(IAsyncResult contextResult)
        {
            Task.Run(() =>
            {
                log.Info("Recibida conexión de CashInfinity");

                // Listener already cleared means the server is stopping and this callback is not a
                // usable connection.
                if (tcpListener == null) return;

                if (!contextResult.IsCompleted)
                {
                    log.Info("No se ha podido completar la creación del contexto. Probablemente se deba a que el servidor está siendo detenido.");

                    return;
                }

                try
                {
                    var tcpClient = tcpListener.EndAcceptTcpClient(contextResult);
                    // Only the machine set in cashinfinity.ip may send events
                    if (!Dns.GetHostAddresses(new Uri("http://" + settings["cashinfinity.ip"]).Host).Contains(((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address))
                    {
                        tcpClient.Close();
                        return;
                    }
                    using (var stream = tcpClient.GetStream())
                    {
                        var byteMessage = new List<byte>();

                        while (true)
                        {
                            // A fresh buffer for each read; only the first numberOfBytesRead bytes
                            // are kept.
                            var readBuffer = new byte[tcpClient.ReceiveBufferSize];
                            var readAsyncResult = stream.BeginRead(readBuffer, 0, readBuffer.Length, _ =>
                            {
                                // BeginRead siempre llama al callback, así que podemos tomar el control de la hebra
                                // y controlar nosotros el temporizador con el evento propio
                            }, null);

                            // Waiting on both handles lets DisconnectClient or Stop interrupt a
                            // read that would otherwise block until the device sends data.
                            var waitHandles = new WaitHandle[] { readAsyncResult.AsyncWaitHandle, killClientEvent };
                            var index = WaitHandle.WaitAny(waitHandles);
                            if (waitHandles[index] == killClientEvent)
                            {
                                log.Warn("Señalizada finalización de hebra de cliente");
                                return;
                            }

                            var numberOfBytesRead = stream.EndRead(readAsyncResult);
                            // Zero bytes means the device closed the connection; any partial
                            // message left in byteMessage is dropped.
                            if (numberOfBytesRead == 0)
                                // cliente cerrado
                                return; 

                            byteMessage.AddRange(readBuffer.Take(numberOfBytesRead));

                            // separación de commandos
                            var index2 = byteMessage.IndexOf(0);
                            while (index2 != -1)
                            {
                                var xmlMessage = Encoding.ASCII.GetString(byteMessage.Take(index2).ToArray());
                                // Removes the message and its terminator so the next IndexOf finds
                                // the following message.
                                byteMessage.RemoveRange(0, index2 + 1);

                                Handle(xmlMessage);

                                index2 = byteMessage.IndexOf(0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Warn("Error al procesar petición de CashInfinity", ex);
                }
            });
        }

        private void HandleStatusChangeEvent(XElement statusNode)
        {
            if (statusNode == null) return;

            var status = statusNode.Element("Status").Value;
            var amount = statusNode.Element("Amount").Value;
            // Only these states report a deposited amount; every status change, including these,
            // is also reported as a description.
            if (status == STATUS_CODE_DEPOSIT_WAIT || status == STATUS_CODE_DEPOSIT_COUNTING || status == STATUS_CODE_CALCREPLENISH)
            {
                // Amount must be an integer string; int.Parse throws otherwise, and the exception
                // ends the connection.
                var euros = Currency.ToEuros(int.Parse(amount));
                OnAmountDeposited?.Invoke(euros);
            }

            OnDeviceStatusChanged?.Invoke(DeviceStatus.GetStatusDescription(status));
        }

        private void HandleCassetteInsertedEvent(XElement inventoryStatusNode)
        {
            if (inventoryStatusNode == null) return;

            var causedTransaction = inventoryStatusNode.Element("CausedTransaction");
            // Shares the ChangeInventoryStatus node with HandleChangeInventoryStatusEvent but only
            // fires when the cause is a cassette insertion.
            if (causedTransaction == null || causedTransaction.Value != "CassetteInserted") return;

            OnCassetteInserted();
        }

        private void HandleChangeInventoryStatusEvent(XElement inventoryStatusNode)
        {
            if (inventoryStatusNode == null) return;

            // Expects a Cash child; each Denomination must hold exactly one Piece and one Status,
            // or Single throws.
            var denominations = inventoryStatusNode.Element("Cash").Descendants("Denomination");
            var warnings = new List<string>();

            denominations.ToList().ForEach(denomination =>
            {
                var value = Currency.ToEuros(int.Parse(denomination.Attribute("fv").Value));
                var piece = int.Parse(denomination.Descendants("Piece").Single().Value);
                var status = int.Parse(denomination.Descendants("Status").Single().Value);

                // Status 2 is skipped, so only the other levels produce a warning line. For
                // example, denominations with status 1 and 4 produce two lines.
                if (status == 2) return;

                var statusDescription = GetStatusDescription(status);

                warnings.Add(Localize.Text(Res.Msg.MSG_CASHINFINITY_LEVEL_WARNING, value, piece, statusDescription));
            });

            if (warnings.Any())
            {
                // The dialog is created through UIThreadChecker because this method runs on a pool
                // task.
                UIThreadChecker.Invoke(() =>
                {
                    using (var view = new Views.WarningView())
                    {
                        view.BindTo(warnings);
                        view.ShowOwnedDialog();
                    }
                });
            }
        }

        /// <summary>
        /// Maps level codes 0 to 4 to localized text; any other code becomes "Unknown".
        /// </summary>
        private string GetStatusDescription(int status)
        {
            switch (status)
            {
                case 0:
                    return Localize.Text(Res.Msg.MSG_CASHINFINITY_EMPTY_STATUS);
                case 1:
                    return Localize.Text(Res.Msg.MSG_CASHINFINITY_NEAR_EMPTY_STATUS);
                case 2:
                    return Localize.Text(Res.Msg.MSG_CASHINFINITY_EXIST_STATUS);
                case 3:
                    return Localize.Text(Res.Msg.MSG_CASHINFINITY_NEAR_FULL_STATUS);
                case 4:
                    return Localize.Text(Res.Msg.MSG_CASHINFINITY_FULL_STATUS);
                default:
                    return "Unknown";
            }
        }

        private void HandleErrorEvent(XElement cashierEvent)
        {
            if (cashierEvent == null) return;

            var eventError = cashierEvent.Descendants("eventError").SingleOrDefault();
            if (eventError == null) return;

            var errorCode = eventError.Descendants("ErrorCode").SingleOrDefault();
            var recoveryUrl = eventError.Descendants("RecoveryURL").SingleOrDefault();
            // Missing parts fall back to "Unknown" for the code and an empty string for the
            // recovery URL.
            OnDeviceError?.Invoke(errorCode == null ? "Unknown" : errorCode.Value, recoveryUrl == null ? "" : recoveryUrl.Value);
        }

        private void HandleCasseteOpenedEvent(XElement cashierEvent)
        {
            if (cashierEvent == null) return;

            // Reached with the same GlyCashierEvent node as HandleErrorEvent; only messages with
            // this removal element raise OnCassetteOpened.
            var eventError = cashierEvent.Descendants("eventCassetteInventoryOnRemoval").SingleOrDefault();
            if (eventError == null) return;

            OnCassetteOpened();
        }

        private void HandleHeartBeatEvent(XElement heartBeatEvent)
        {
            if (heartBeatEvent == null) return;
            LastHeartBeat = SystemTime.Now();
        }

        private void Handle(string command)
        {
            // Parse throws on malformed XML, which ends the connection through GotContext's catch.
            var xDocument = XDocument.Parse(command);
            log.DebugFormat("CashInfinity: Recibido mensaje: {0}", xDocument.ToString(SaveOptions.DisableFormatting));

            // Every handler sees the whole document and ignores a null node, so one message can
            // raise several events, in this order; SingleOrDefault throws if a message holds the
            // same element twice.
            HandleCasseteOpenedEvent(xDocument.Descendants("GlyCashierEvent").SingleOrDefault());
            HandleCassetteInsertedEvent(xDocument.Descendants("ChangeInventoryStatus").SingleOrDefault());
            HandleStatusChangeEvent(xDocument.Descendants("StatusChangeEvent").SingleOrDefault());
            HandleChangeInventoryStatusEvent(xDocument.Descendants("ChangeInventoryStatus").SingleOrDefault());
            HandleErrorEvent(xDocument.Descendants("GlyCashierEvent").SingleOrDefault());
            HandleHeartBeatEvent(xDocument.Descendants("HeartBeatEvent").SingleOrDefault());
        }

        #endregion
    }
}
