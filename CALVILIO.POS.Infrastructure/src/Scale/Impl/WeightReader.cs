/*
 * Polls a scale over a serial port and keeps the latest reading in one Weight object that callers
 * see through Current. TryStart opens the port from a configuration and enables a 100 ms
 * auto-reset timer. Each tick runs ReadWeight, which disables the timer during the read so ticks
 * do not overlap, asks the IScale for a value, updates or clears the Weight, and re-enables the
 * timer only while reading is active. Stop turns reading off and closes the port, and lockObject
 * serialises use of the port across start, reads and stop.
 */
using System;
using System.IO.Ports;
using System.Timers;
using Timer = System.Timers.Timer;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using log4net;

namespace CALVILIO.POS.Infrastructure.Scale.Impl
{
    public class WeightReader : IWeightReader, IDisposable
    {
        private readonly IScale scale;
        private readonly Timer readTimer;
        private readonly object lockObject = new object();
        private SerialPort port;
        private readonly ILog logger;
        /// <summary>
        /// Current returns this same instance, and each read changes it in place, so callers see
        /// live values rather than a snapshot.
        /// </summary>
        private readonly Weight weight;
        private bool isReading;

        public WeightReader(IScale scale, ILog logger)
        {
            this.scale = scale;
            this.logger = logger;
            readTimer = new Timer
                            {
                                AutoReset = true,
                                Enabled = false,
                                Interval = 100
                            };

            weight = new Weight();
            readTimer.Elapsed += (x, y) => ReadWeight();
        }

        public Weight Current
        {
            get
            {
                return weight;
            }
        }

        public bool TryStart(SerialPortConfigurationDTO scaleConfig, out string failReason)
        {
            failReason = string.Empty;
            lock (lockObject)
            {
                // A second TryStart before Stop throws instead of returning false.
                if (port != null)
                {
                    throw new InvalidOperationException("No se puede iniciar la lectura porque ya se ha iniciado previamente");
                }

                try
                {
                    // The 500 ms ReadTimeout bounds each Read call. The scale's own loop also
                    // stops collecting after about a second.
                    port = new SerialPort(scaleConfig.PortName, scaleConfig.BaudRate, scaleConfig.Parity, scaleConfig.DataBits, scaleConfig.StopBits)
                               {
                                   Handshake = scaleConfig.Handshake,
                                   ReadTimeout = 500
                               };
                    port.Open();
                    isReading = true;
                    readTimer.Enabled = true;
                    return true;
                }
                catch (Exception error)
                {
                    logger.ErrorFormat("La configuración de la balanza parace ser inadecuada. Configuración: {0}.\r\nError: {1}", scaleConfig, error);
                    failReason = error.Message;
                    // The port may already exist if Open failed, so it is disposed and reset to
                    // null so that a later TryStart is allowed.
                    if (port != null)
                    {
                        port.Dispose();
                        port = null;
                    }

                    return false;
                }
            }
        }

        private void ReadWeight()
        {
            // Disabled before taking the lock so the auto-reset timer raises no further ticks
            // while this read runs. A read can take about two seconds when both protocols are
            // tried.
            readTimer.Enabled = false;
            lock (lockObject)
            {
                // A tick raised after Stop cleared isReading returns without touching the port.
                if (!isReading)
                {
                    return;
                }

                try
                {
                    decimal kgs;
                    if (scale.TryReadWeight(port, out kgs))
                    {
                        weight.Update(kgs);
                    }
                    else
                    {
                        // A failed read sets the weight to zero and marks it unstable, so the last
                        // good value is not kept.
                        weight.Clear();
                    }
                }
                finally
                {
                    // Restarts polling only if Stop has not been called during the read, also
                    // when the read threw.
                    readTimer.Enabled = isReading;
                }
            }
        }

        public void Stop()
        {
            // Returns at once when no start succeeded. isReading is cleared outside the lock, so a
            // read in progress, which Stop then waits for on the lock, leaves the timer off in its
            // finally.
            if (!isReading)
            {
                return;
            }
            isReading = false;
            readTimer.Enabled = false;

            lock (lockObject)
            {
                if (port == null)
                {
                    throw new InvalidOperationException("No se puede detener la lectura porque no se ha iniciado");
                }

                port.Close();
                port.Dispose();
                port = null;
            }
        }

        /// <summary>
        /// Disposes only the timer; the port is closed and disposed in Stop.
        /// </summary>
        public void Dispose()
        {
            readTimer.Dispose();
        }
    }
}
