/*
 * Keeps the local service, named by a string literal, running by polling it on a timer every two
 * seconds after Start. Each tick reads the status and the start mode. A stopped service set to
 * start automatically is started, and once the service is seen running the timer stops itself, so
 * each Start leads to at most one successful recovery. Errors are logged, and polling stops early
 * only for the Win32 codes listed in ShouldAbortMonitoring or through an explicit Stop.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class ServiceWatchDog : IServiceWatchDog
    {
        private readonly ILog log;
        private readonly IServiceControlManager serviceControlManager;
        private readonly Timer timer;
        /// <summary>
        /// Makes a tick return at once while an earlier one is still running, since the timer can
        /// fire again before a slow service query returns.
        /// </summary>
        private bool checkingStatus;

        public ServiceWatchDog(ILog log, IServiceControlManager serviceControlManager)
        {
            this.log = log;
            this.serviceControlManager = serviceControlManager;

            // Created without a due time, so nothing runs until Start arms the timer.
            timer = new Timer(DoProcess);
        }

        private void DoProcess(object state)
        {
            if (checkingStatus)
                return;

            try
            {
                checkingStatus = true;

                log.Debug("Leyendo estado del servicio de Ágora...");

                ServiceControllerStatus serviceStatus = serviceControlManager.GetStatus("Ágora");
                ServiceStartMode startMode = serviceControlManager.GetStartMode("Ágora");

                log.DebugFormat("Estado del servicio de Ágora es: {0} (StartMode: {1})", Enum.GetName(typeof(ServiceControllerStatus), serviceStatus), Enum.GetName(typeof(ServiceStartMode), startMode));

                // Other combinations, such as pending states or a stopped service with a manual
                // start mode, do nothing and are read again on the next tick.
                if (serviceStatus == ServiceControllerStatus.Stopped && startMode == ServiceStartMode.Automatic)
                {
                    log.Info("Arrancado el servicio de Ágora porque estaba parado");
                    serviceControlManager.StartService("Ágora");
                }
                else if (serviceStatus == ServiceControllerStatus.Running)
                {
                    log.Info("El servicio de Ágora ya está arrancado. No se intentará iniciarlo más veces.");
                    Stop();
                }
            }
            catch (Exception ex)
            {
                if (ShouldAbortMonitoring(ex))
                {
                    log.Error("Deteniendo hebra de monotorización porque no es posible iniciar el servicio", ex);
                    Stop();
                }
                else
                    log.Error("No ha sido posible comprobar el estado del servicio de Ágora", ex);
            }
            finally
            {
                checkingStatus = false;
            }
        }

        private bool ShouldAbortMonitoring(Exception exception)
        {
            Exception ex = exception;

            while (ex != null)
            {
                // The type must match exactly, so subclasses are not examined, and the whole
                // InnerException chain is walked. ErrorCode is printed as uppercase hex, and a
                // negative value prints as its eight-digit two's-complement form, which is how it
                // can equal the listed strings.
                if (ex.GetType() == typeof(Win32Exception))
                {
                    var ex2 = (Win32Exception)ex;
                    string hresult = "0x" + ex2.ErrorCode.ToString("X");

                    if (hresult.IsIn("0x80004005", "0x80070005"))
                        return true;
                }
                ex = ex.InnerException;
            }

            return false;
        }

        public void Start()
        {
            log.Debug("Iniciando hebra de monitorización del servicio de Ágora...");

            checkingStatus = false;
            // Clearing the flag first lets the immediate first tick run; after it the timer fires
            // every two seconds.
            timer.Change(TimeSpan.Zero, TimeSpan.FromSeconds(2));
        }

        public void Stop()
        {
            log.Debug("Deteniendo hebra de monitorización del servicio de Ágora");

            // Passing -1 for both the due time and the period disables the timer without disposing
            // it, so Start can arm it again. When this runs from inside DoProcess, the current
            // tick still finishes and its finally block clears the flag.
            timer.Change(-1, -1);
            checkingStatus = false;
        }
    }
}
