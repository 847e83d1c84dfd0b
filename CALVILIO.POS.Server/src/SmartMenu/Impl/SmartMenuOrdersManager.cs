/*
 * Keeps a TLS connection to the SmartMenu server on a dedicated background thread. It reads
 * requests framed as ETX-terminated JSON and answers each one on the thread pool through the
 * operation executor. Start only arms a settings timer. Once a minute that timer runs the local
 * getSettings operation and opens, closes or restarts the connection to match the license and the
 * enabled flag. While a connection thread exists, a keep-alive timer also restarts it when it is
 * disconnected or has been idle for five minutes. Changes to the connection thread and socket from
 * Stop, Reconnect and the timers run under lock(this). Connection, rejection, activity and
 * last-sent settings are shared through status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using CALVILIO.POS.Server.SmartMenu.Operations;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using log4net;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    public class SmartMenuOrdersManager : ISmartMenuOrdersManager
    {
        /// <summary>
        /// Ends every message in both directions and is never part of the JSON.
        /// </summary>
        private const byte ETX = 0x03;
        /// <summary>
        /// Minutes since status.LastActivity after which the watchdog resets the connection.
        /// </summary>
        private const int KEEP_ALIVE_TIMEOUT = 5;
        private readonly ILog log;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly SmartMenuOrdersManagerStatus status;
        private readonly ISmartMenuOperationExecutor executor;
        /// <summary>
        /// tcpClient and sslStream are assigned by the connection thread so that CloseSocket,
        /// running on another thread, can break its blocking read.
        /// </summary>
        private TcpClient tcpClient;
        private SslStream sslStream;
        private Thread thread;
        private Timer keepAliveTimer;
        private Timer settingsTimer;
        private bool started;

        public SmartMenuOrdersManager(IObjectPersister<ServerSettings> settingsStore, ILog log, SmartMenuOrdersManagerStatus status, ISmartMenuOperationExecutor executor)
        {
            this.log = log;
            this.settingsStore = settingsStore;
            this.status = status;
            this.executor = executor;
        }

        /// <summary>
        /// No connection opens here; the first settings check, 14 seconds later, starts it if the
        /// gateway is licensed and enabled.
        /// </summary>
        public void Start()
        {
            if (started)
                throw new ArgumentException("SmartMenuOrdersManager ya se encuentra arrancado");

            started = true;
            StartSettingsChecker();
        }

        public void Stop()
        {
            if (!started)
                throw new ArgumentException("SmartMenuOrdersManager ya se encuentra parado");

            // The settings timer is stopped before the connection is closed, so it cannot reopen
            // the connection in between.
            lock (this)
            {
                StopSettingsChecker();
                StopCommunication();
            }
                
            started = false;
        }

        public void Reconnect()
        {
            lock (this)
            {
                StopCommunication();
                StartCommunication();
            }
        }

        #region Watchdog

        /// <summary>
        /// A nonzero reject reason leaves the connection down instead of resetting it. Example:
        /// last activity at 10:00 and a tick at 10:05 gives 5.0 minutes, which is at least 5, so
        /// the connection restarts.
        /// </summary>
        private void CheckKeepAlive()
        {
            if (status.RejectReason != 0)
                return;

            bool isKeepAliveExpired = DateTime.Now.Subtract(status.LastActivity).TotalMinutes >= KEEP_ALIVE_TIMEOUT;

            if (!status.IsConnected || isKeepAliveExpired)
            {
                lock (this)
                {
                    log.Warn("Reseteando comunicación por watchdog");
                    StopCommunication();
                    StartCommunication();
                }
            }
        }

        /// <summary>
        /// The branches are tested in order and at most one runs. A missing license comes first and
        /// sets a local reject reason of 1000. That keeps the watchdog idle, and the last branch
        /// will not reconnect while the status stays rejected. Exceptions are caught so that none
        /// escapes the timer callback.
        /// </summary>
        private void CheckSettings()
        {
            try
            {
                // Goes through the same executor as remote requests, so the settings are what
                // getSettings would answer to the server.
                GetSettingsOperation.ResponsePayload serverSettings = ExecuteRequest(new OperationRequest {Type = "getSettings"})
                    .PayloadAs<GetSettingsOperation.ResponsePayload>();

                lock (this)
                {
                    if (!serverSettings.HasValidLicense)
                    {
                        if (!status.IsConnectionRejected)
                        {
                            log.Info("No hay licencia disponible para los módulos activos de recepción de pedidos desde SmartMenu");
                            status.ConnectionRejected(1000);
                        }

                        if (status.IsConnected)
                        {
                            log.Info("Deteniendo comunicación porque no hay licencia");
                            StopCommunication();
                        }
                    }
                    else if (status.IsConnected && !serverSettings.Enabled)
                    {
                        log.Info("Deteniendo comunicación porque se ha deshabilitado la pasarela");
                        StopCommunication();
                    }
                    else if (status.IsConnected && status.SettingsHasChanged(serverSettings))
                    {
                        log.Info("Reseteando comunicación porque ha cambiado la configuración");
                        StopCommunication();
                        StartCommunication();
                    }
                    else if (!status.IsConnected && !status.IsConnectionRejected && serverSettings.Enabled)
                    {
                        log.Info("Iniciando comunicación porque se ha habilitado la pasarela");
                        StartCommunication();
                    }
                }
            }
            catch (Exception e)
            {
                log.Warn("No se ha podido comprobar si ha cambiado la configuración de conexión con SmartMenu", e);
            }
        }

        #endregion

        #region KeepAlive Timer

        private void StopSettingsChecker()
        {
            // Infinite due time and period stop further ticks before disposal; a callback that is
            // already running can still finish.
            settingsTimer.Change(Timeout.Infinite, Timeout.Infinite);
            settingsTimer.Dispose();
        }

        private void StartSettingsChecker()
        {
            settingsTimer = new Timer(_ => CheckSettings());
            // First check after 14 seconds, then every minute; the keep-alive timer starts one
            // second later on the same period.
            settingsTimer.Change(TimeSpan.FromSeconds(14), TimeSpan.FromMinutes(1));
        }

        private void StopKeepAliveChecker()
        {
            keepAliveTimer.Change(Timeout.Infinite, Timeout.Infinite);
            keepAliveTimer.Dispose();
            keepAliveTimer = null;
        }

        private void StartKeepAliveChecker()
        {
            keepAliveTimer = new Timer(_ => CheckKeepAlive());
            keepAliveTimer.Change(TimeSpan.FromSeconds(15), TimeSpan.FromMinutes(1));
        }

        #endregion
        #region Start/Stop comunicaciones

        /// <summary>
        /// Disposing the streams makes the connection thread's blocked ReadByte throw, which ends
        /// its read loop. Errors are logged and both fields are cleared either way.
        /// </summary>
        private void CloseSocket()
        {
            if (tcpClient == null)
                return;

            try
            {
                sslStream?.Dispose();
                tcpClient.Close();
            }
            catch (Exception e)
            {
                log.ErrorFormat("No se ha podido cerrar el socket: {0}".F(e.Message), e);
            }
            finally
            {
                sslStream = null;
                tcpClient = null;
            }
        }

        /// <summary>
        /// A non-null thread counts as a running connection even after Connect has returned. The
        /// watchdog therefore relies on !IsConnected to stop and start it again.
        /// </summary>
        private void StartCommunication()
        {
            if (thread != null)
                return;

            thread = new Thread(Connect) {IsBackground = true, Name = "Ágora - SmartMenuOrdersManager"};
            thread.Start();
            StartKeepAliveChecker();
        }

        /// <summary>
        /// Order matters: stop the watchdog, close the socket to unblock the reader, then wait up
        /// to 10 seconds. If the wait times out, the keep-alive timer is rearmed and thread is
        /// kept, so a later stop can retry before the exception reaches the caller.
        /// </summary>
        private void StopCommunication()
        {
            if (thread == null)
                return;

            StopKeepAliveChecker();

            CloseSocket();
            if (!thread.Join(TimeSpan.FromSeconds(10)))
            {
                StartKeepAliveChecker();
                throw new TimeoutException("No ha sido posible detener la hebra de SmartMenuOrdersManager tras 10 segundos");
            }
            
            thread = null;
            status.Disconnected();
        }

        #endregion

        #region Gestión conexión y notificaciones

        /// <summary>
        /// Runs on the connection thread. Settings are loaded on each connect, so a restart picks
        /// up a changed host or port. The host comes from the SmartMenuCenter URI and the port from
        /// SmartMenuPaymentPort.
        /// </summary>
        private void Connect()
        {
            try
            {
                ServerSettings settings = settingsStore.Load();
                string host = new Uri(settings.SmartMenuCenter).Host;
                int port = settings.SmartMenuPaymentPort;
                using (TcpClient client = tcpClient = new TcpClient(host, port))
                {
                    log.InfoFormat("Conexión establecida con SmartMenuOrdersManager");

                    using (NetworkStream netStream = client.GetStream())
                    using (SslStream stream = sslStream = new SslStream(netStream, false, (sender, certificate, chain, sslpolicyerrors) => sslpolicyerrors == SslPolicyErrors.None))
                    {
                        // TLS 1.2 or 1.3, with no client certificates and no revocation check.
                        stream.AuthenticateAsClient(host, null, SslProtocols.Tls12 | SslProtocols.Tls13, false);
                        status.Connected();

                        while (stream.CanRead && stream.CanWrite)
                        {
                            // An unreadable message, or one at end of stream, throws here. That is
                            // the normal way the loop exits.
                            OperationRequest request = ReadRequest(stream).GetValueOrThrow("El servidor ha cerrado la comunicación o no se ha podido leer una petición desde el servidor");
                            // Each request is answered on a pool thread so reading continues.
                            // Responses can go out in any order and are matched by correlation id.
                            ThreadPool.QueueUserWorkItem(_ => HandleRequest(request, stream));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (IsLocalAbort(e))
                    log.Info("Conexión con SmartMenu cerrada localmente.");
                else
                    log.Warn("La conexión con SmartMenu ha sido interrumpida y se cerrará. {0}".F(e.Message), e);
            }
            finally
            {
                // Marks the status disconnected on every exit, which lets the watchdog notice and
                // reconnect.
                status.Disconnected();
            }

        }

        /// <summary>
        /// A ConnectionAborted socket error inside an IOException is what CloseSocket produces, so
        /// it is logged at Info level, not as a failure.
        /// </summary>
        private static bool IsLocalAbort(Exception ex)
        {
            if (ex is System.IO.IOException)
                if (ex.InnerException is SocketException se)
                    return se.SocketErrorCode == SocketError.ConnectionAborted;

            return false;
        }

        /// <summary>
        /// The parameter shadows the field. Locking the stream keeps concurrent pool threads from
        /// interleaving their ETX-framed responses.
        /// </summary>
        private void HandleRequest(OperationRequest request, SslStream sslStream)
        {
            try
            {
                OperationResponse response = ExecuteRequest(request);
                CALVILIO.Common.DBC.Check.Ensure(request.CorrelationId == response.CorrelationId, "request.CorrelationId != response.CorrelationId");
                lock (sslStream)
                {
                    WriteResponse(sslStream, request.Type, response);
                }

                // Only settings actually sent to the server are recorded; the local check in
                // CheckSettings bypasses this method.
                TryToUpdateLastSentPaymentSettings(response);
            }
            catch (Exception e)
            {
                log.Warn("Error de red al gestionar la petición: {0}".F(request), e);
            }
        }

        private void TryToUpdateLastSentPaymentSettings(OperationResponse response)
        {
            if (response.PayloadIs<GetSettingsOperation.ResponsePayload>())
                status.SettingsSent(response.PayloadAs<GetSettingsOperation.ResponsePayload>());
        }

        /// <summary>
        /// Reads one byte at a time up to the first ETX or the end of stream. For example, bytes
        /// 0x7B 0x7D 0x03 become the text {}. Remove takes out the first 0x03, which is the
        /// terminator because the loop stops there. At end of stream the bytes gathered so far are
        /// decoded as they are, and RequestReceived is still called.
        /// </summary>
        private Maybe<OperationRequest> ReadRequest(SslStream stream)
        {
            var bytesList = new List<byte>();
            do
            {
                int readCharacter = stream.ReadByte();
                if (readCharacter == -1) break;
                bytesList.Add((byte) readCharacter);
            } while (bytesList.Count == 0 || bytesList.Last() != ETX);
            bytesList.Remove(ETX);

            var message = System.Text.Encoding.UTF8.GetString(bytesList.ToArray());
            status.RequestReceived();

            log.DebugFormat("Mensaje recibido: {0}", message);

            // Dates in the request are converted to local time.
            return JsonConvert.DeserializeObject<OperationRequest>(message, new JsonSerializerSettings
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            });
        }

        private OperationResponse ExecuteRequest(OperationRequest request)
        {
            return executor.Execute(request);
        }

        /// <summary>
        /// Property names become camelCase unless an explicit name is set. The UTF-8 JSON is
        /// followed by a single ETX byte, and getInvoiceAsPdf responses are not logged in full.
        /// </summary>
        private void WriteResponse(SslStream stream, String messageType, OperationResponse message)
        {
            object payload = message;
            var serializerSettings = new JsonSerializerSettings {ContractResolver = new DefaultContractResolver {NamingStrategy = new CamelCaseNamingStrategy {OverrideSpecifiedNames = false}}, Formatting = Formatting.Indented};
            var json = JsonConvert.SerializeObject(payload, serializerSettings);

            log.Debug(messageType == "getInvoiceAsPdf" ? "Enviando factura en pdf" : $"Enviando: {json}");

            stream.Write(System.Text.Encoding.UTF8.GetBytes(json).Concat(new[] {ETX}).ToArray());
            stream.Flush();
        }

        #endregion
    }
}
