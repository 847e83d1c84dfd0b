/*
 * Runs an HttpListener on one port and dispatches each request to a handler chosen by path.
 * Configure fills the route table, and Start opens the listener and starts a background thread
 * that accepts requests until Stop signals exitEvent. Each accepted request runs on a thread-pool
 * thread in HandleHttpRequest, which picks the handler type, has the factory create the handler,
 * runs it and releases it. When only local requests are allowed, a request addressed to any other
 * host gets BlockedExternalRequestHandler instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.Infrastructure.Http
{
    public class HttpServer
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(HttpServer));

        private readonly RouteTable routes;
        private readonly AutoResetEvent exitEvent;
        private readonly IHttpHandlerFactory factory;
        private readonly IHttpServerPermissionConfigurator permissionConfigurator;
        private Thread thread;
        /// <summary>
        /// Counted only while debug logging is on, and used only for log output.
        /// </summary>
        private int flyingRequests = 0;
        private HttpListener listener;

        public HttpServer(IHttpHandlerFactory factory, IHttpServerPermissionConfigurator permissionConfigurator)
        {
            this.factory = factory;
            this.permissionConfigurator = permissionConfigurator;
            this.routes = new RouteTable();
            this.exitEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Routes should be set before Start, because request threads read the table without
        /// locking.
        /// </summary>
        public void Configure(Action<RouteTable> setupRoutes)
        {
            setupRoutes(routes);
        }

        public void Start(int port, bool requireSSL, bool onlyLocalRequests, string webRoot)
        {
            // This runs on the calling thread, so a failure to open the port throws from Start
            // before any thread is started.
            TryStart(port, requireSSL);
            thread = new Thread(() =>
            {
                logger.InfoFormat("Iniciado servidor Http en puerto {0}", port);
                while (true)
                {
                    // webRoot travels as the async state and is read back in HandleHttpRequest.
                    var context = listener.BeginGetContext(null, webRoot);
                    // Index 1 is exitEvent: when Stop wins the wait, the loop ends without
                    // accepting the pending context.
                    if (WaitHandle.WaitAny(new WaitHandle[] { context.AsyncWaitHandle, exitEvent }) == 1) break;

                    //Protect from exceptions or async crashes
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        HandleHttpRequest(context, onlyLocalRequests);
                    });
                }
                // Clearing the listener lets queued requests that run after this point return
                // early at the null check in HandleHttpRequest.
                listener.Stop();
                listener = null;
            });
            thread.IsBackground = true;
            // The thread is named after the last segment of webRoot.
            thread.Name = "Ágora - HttpServer {0}".F(Path.GetFileName(webRoot));
            thread.Start();
        }

        private void TryStart(int port, bool requireSSL)
        {
            void StartListener()
            {
                listener = new HttpListener();
                // The "+" wildcard binds every host name on the port.
                listener.Prefixes.Add($"http{(requireSSL ? "s" : "")}://+:{port}/");
                listener.Start();
            }

            try
            {
                StartListener();
            }
            catch (HttpListenerException httpListenerException)
            {
                // Only error code 5, which is logged as permission denied, triggers the retry; any
                // other failure propagates. The retry runs once, after the configurator acts, and
                // a second failure propagates.
                if (httpListenerException.ErrorCode != 5)
                {
                    throw;
                }
                logger.Warn($"Permiso denegado para iniciar escucha en puerto {port} {(requireSSL ? "con ssl" : "")}.", httpListenerException);
                logger.InfoFormat("Se intentará obtener nuevos permisos.");

                permissionConfigurator.Configure(port, requireSSL);
                StartListener();

            }

        }

        private void HandleHttpRequest(IAsyncResult contextResult, bool onlyLocalRequests)
        {
            if (listener == null)
            {
                return;
            }
            var webRoot = contextResult.AsyncState as string;
            IHttpHandler handler = null;
            HttpListenerContext context = null;
            Stopwatch stopwatch = null;
            var remote = "<UNKNOWN>";
            var remotePort = "<UNKNOWN>";
            try
            {
                if (logger.IsDebugEnabled)
                {
                    int requestsInFlight = Interlocked.Increment(ref flyingRequests);

                    logger.DebugFormat("HttpServer {0} - Peticiones en curso {1} ", Path.GetFileName(webRoot), requestsInFlight);
                }
                context = listener.EndGetContext(contextResult);
                remote = context.Request.RemoteEndPoint != null ? context.Request.RemoteEndPoint.Address.ToString() : "<UNKNOWN>";
                remotePort = context.Request.RemoteEndPoint != null ? context.Request.RemoteEndPoint.Port.ToString() : "<UNKNOWN>";
                if (logger.IsDebugEnabled)
                {
                    stopwatch = Stopwatch.StartNew();
                    logger.DebugFormat("HTTP Request {0}:{1} - {2}", remote, remotePort, context.Request.Url.LocalPath);
                }
                // Blocked requests never reach the route table; any other path with no route gets
                // the table's default type.
                var type = onlyLocalRequests && IsExternalRequest(context.Request)
                    ? typeof(BlockedExternalRequestHandler)
                    : routes.GetHandlerType(context.Request.Url.LocalPath);
                handler = Create(type, webRoot, context);
                if (handler == null)
                {
                    // Create has already closed the response with a 501.
                    return;
                }
                handler.Handle(context);

                if (logger.IsDebugEnabled)
                {
                    var elapsedMilliseconds = stopwatch.ElapsedMilliseconds;
                    logger.DebugFormat("HTTP Response {0}:{1} - {2} - {3} ({4}ms)", remote, remotePort,
                        context.Request.Url.LocalPath, context.Response.StatusCode, elapsedMilliseconds);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged rather than rethrown, because an unhandled exception on a
                // thread-pool thread ends the process.
                var localPath = context == null ? "<Desconocida>" : context.Request.Url.LocalPath;
                var message = $"Error al procesar petición a la Url: {localPath} desde {remote}:{remotePort}";
                logger.Warn(message, exception);
            }
            finally
            {
                if (handler != null)
                {
                    // Runs on every path where a handler was created, so the kernel releases the
                    // handler even when Handle throws.
                    factory.Destroy(handler);
                }

                if (logger.IsDebugEnabled)
                {
                    var requestsInFlight = Interlocked.Decrement(ref flyingRequests);
                    logger.DebugFormat("HttpServer {0} - Peticiones en curso {1}", Path.GetFileName(webRoot), requestsInFlight);

                }
            }
        }

        private IHttpHandler Create(Type handlerType, string webRoot, HttpListenerContext context)
        {
            try
            {
                return factory.Create(handlerType, webRoot);
            }
            catch (Exception e)
            {

                logger.Error("HTTPServer " + Path.GetFileName(webRoot) + " - Error creación Handler: " + handlerType.Name, e);
                // The exception message becomes the status description, and the response is closed
                // here, so the caller only has to stop.
                context.Response.StatusCode = (int)HttpStatusCode.NotImplemented;
                context.Response.StatusDescription = e.Message;
                context.Response.Close();
            }
            return null;
        }

        private static bool IsExternalRequest(HttpListenerRequest request)
        {
            // Uses the host from the request URL, so a request that reaches the machine by IP
            // address or another name counts as external even when it comes from the same machine.
            return !request.Url.Host.IsIn("localhost", "127.0.0.1");
        }


        public void Stop()
        {
            // Before Start, or after the loop has stopped and cleared the listener, there is
            // nothing to signal.
            if (listener == null)
            {
                return;
            }
            exitEvent.Set();
        }
    }
}
