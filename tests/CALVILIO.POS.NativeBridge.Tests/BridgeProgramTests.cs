/*
 * Starts the bridge executable under mono as a separate process and drives it only over its local
 * HTTP port. Each test calls Start with device settings, posts requests, then checks what the
 * bridge does to fake devices. The fake devices are a pseudo-terminal standing in for the
 * display's serial port, and a BrueBoxMachine standing in for the cash machine. Start writes the
 * settings to a JSON file and launches the program. It returns only once the is-alive endpoint
 * answers OK, so every request in a test goes to a bridge that is ready. Dispose kills any bridge
 * still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrueBoxService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    /// <summary>
    /// Runs the bridge program itself, as the point of sale starts it. The customer display is the
    /// far end of a pseudo-terminal whose near end the display's serial port opens, with the
    /// serial-line stand-in (stubs/SerialLine) preloaded for the modem lines a pty lacks.
    /// </summary>
    [Collection("devices")]
    public class BridgeProgramTests : IDisposable
    {
        /// <summary>
        /// Picked once per test instance and used three ways: as the name of the settings file, as
        /// NativeBridgePort in that file, and as the target of every request that Ask and Post
        /// send.
        /// </summary>
        private readonly int port = FreePort();
        private Process bridge;

        public void Dispose()
        {
            // A test that fails before Start leaves bridge null. The close test leaves the process
            // already exited, so it is killed only when it is still running.
            if (bridge != null && !bridge.HasExited)
                bridge.Kill();
        }

        [Fact]
        public void The_customer_display_is_sent_its_start_sequence_and_the_two_lines()
        {
            var display = posix_openpt(2 | 0x100 | 0x800); // O_RDWR | O_NOCTTY | O_NONBLOCK
            // grantpt and unlockpt must both succeed before the far end named by ptsname can be
            // opened, so the bridge could not open its serial port without them.
            Assert.True(display >= 0 && grantpt(display) == 0 && unlockpt(display) == 0);
            try
            {
                // The port name is the path of the pseudo-terminal's far end as ptsname returns
                // it, so the bridge's serial writes arrive at the display descriptor read below.
                Start(new { UseCustomerDisplay = true, CustomerDisplayPortConfiguration = new { PortName = Marshal.PtrToStringAnsi(ptsname(display)) } });

                Assert.Equal(HttpStatusCode.OK, Post("/customer-display/display", "{\"line1\":\"TOTAL\",\"line2\":\"12,50\"}"));

                // The expected bytes are the fixed start sequence followed by each line padded to
                // 20 characters. For example, "TOTAL" becomes TOTAL plus 15 spaces, which makes 6
                // + 20 + 20 = 46 bytes in all.
                var expected = new byte[] { 27, 64, 12, 27, 116, 0 }.Concat(Encoding.ASCII.GetBytes("TOTAL".PadRight(20) + "12,50".PadRight(20))).ToArray();
                var received = new List<byte>();
                var chunk = new byte[64];
                // The descriptor is non-blocking, so read returns -1 when nothing is waiting. Take
                // with a negative count yields nothing, so that try adds no bytes and only sleeps.
                // At most 50 tries 100 ms apart gives the bridge about 5 seconds.
                for (var tries = 0; tries < 50 && received.Count < expected.Length; tries++, Thread.Sleep(100))
                    received.AddRange(chunk.Take((int)read(display, chunk, (IntPtr)chunk.Length)));
                Assert.Equal(expected, received);
            }
            finally
            {
                close(display);
            }
        }

        [Fact]
        public void A_CashInfinity_machine_gives_its_amount_and_pays_out_the_change_of_a_cash_payment()
        {
            var machinePort = FreePort();
            // Counts are keyed by the coin or note value in cents: 10×50 + 3×200 + 4×500 + 1×2000
            // = 5100 cents, which is the 51.00 the first request expects.
            using var machine = new BrueBoxMachine(machinePort, new Dictionary<int, int> { [50] = 10, [200] = 3, [500] = 4, [2000] = 1 });
            Start(new
            {
                UseCashControl = true,
                XmlCashControlSettings = "<settings><cash-control>" +
                    "<add name=\"type\" value=\"cashinfinity\" />" +
                    "<add name=\"cashinfinity.ip\" value=\"127.0.0.1:" + machinePort + "\" />" +
                    "<add name=\"cashinfinity.pos-ip\" value=\"127.0.0.1\" />" +
                    "<add name=\"cashinfinity.pos-port\" value=\"" + FreePort() + "\" />" +
                    "<add name=\"cashinfinity.model\" value=\"ci10\" />" +
                    "</cash-control></settings>"
            });

            Assert.Equal(51.00m, Ask("/cash-control/current-amount", "{}")["amount"].Value<decimal>());

            // The transaction request blocks until the payment ends, and that needs the note
            // inserted below. It therefore runs on its own long-running task while this thread
            // feeds the machine.
            var payment = Task.Factory.StartNew(() => Ask("/cash-control/transaction", "{\"AmountToPay\":12.50}"), TaskCreationOptions.LongRunning);
            // The note is inserted only after the machine has seen a Change request, which is when
            // the bridge waits for cash. The wait is up to 100 tries of 100 ms.
            for (var tries = 0; tries < 100 && !machine.Received.Contains("Change"); tries++)
                Thread.Sleep(100);
            machine.Insert(2000);

            Assert.True(payment.Wait(30000));
            // Paying 20 for 12.50 leaves 7.50 in change.
            Assert.Equal((true, 20m, 7.50m), (payment.Result["ok"].Value<bool>(), payment.Result["paid"].Value<decimal>(), payment.Result["change"].Value<decimal>()));
            // The 7.50 change leaves as one 500, one 200 and one 50 piece, and the inserted note
            // adds one 2000. The counts therefore go from 10, 3, 4, 1 to 9, 2, 3, 2.
            Assert.Equal(new[] { 9, 2, 3, 2 }, new[] { 50, 200, 500, 2000 }.Select(machine.PiecesOf));
        }

        [Fact]
        public void A_close_request_ends_the_bridge()
        {
            // No device is enabled, so the bridge starts with just its port and language.
            Start(new { });

            Assert.Equal(HttpStatusCode.OK, Post("/environment/close", "{}"));

            Assert.True(bridge.WaitForExit(15000));
        }

        /// <summary>
        /// Writes devices plus port and language as one-line JSON to a temp file, starts the
        /// program with that file and an id, and polls until it answers.
        /// </summary>
        private void Start(object devices)
        {
            var directory = AppContext.BaseDirectory;
            var configFile = Path.Combine(Path.GetTempPath(), "bridge-" + port + ".json");
            var configuration = Newtonsoft.Json.Linq.JObject.FromObject(devices);
            // These two keys are added to whatever device settings the caller passed, overwriting
            // any of the same name.
            configuration["NativeBridgePort"] = port;
            configuration["LanguageCode"] = "es";
            File.WriteAllText(configFile, configuration.ToString(Formatting.None));

            var start = new ProcessStartInfo("mono", $"CALVILIO.POS.NativeBridge.exe --config-file \"{configFile}\" --id 5d1c4a8e-0000-4000-8000-000000000009")
            {
                WorkingDirectory = directory,
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            // Loads the serial-line library into the bridge process ahead of others.
            start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(directory, "libserialline.so");
            bridge = Process.Start(start);
            var errors = new StringBuilder();
            // Everything the bridge writes to standard error is collected so that a start failure
            // can report it.
            bridge.ErrorDataReceived += (sender, e) => errors.AppendLine(e.Data);
            bridge.BeginErrorReadLine();

            // The bridge answers once its devices have started and its server listens.
            for (var tries = 0; tries < 120 && !bridge.HasExited; tries++)
            {
                try
                {
                    if (Post("/environment/is-alive", "{}") == HttpStatusCode.OK)
                        return;
                }
                catch (AggregateException)
                {
                    // Before the server listens, the connection fails and .Result wraps that in an
                    // AggregateException, so the loop waits 500 ms and tries again. With 120 tries
                    // this is about a minute. A non-OK answer is retried at once without the
                    // sleep.
                    Thread.Sleep(500);
                }
            }

            // Reached when the tries run out or the process has exited. Only an exited process can
            // report its exit code and standard error.
            Assert.Fail("The bridge did not start" + (bridge.HasExited ? $" (exit code {bridge.ExitCode}): {errors}" : ""));
        }

        private JObject Ask(string path, string body)
        {
            using (var client = new HttpClient())
            {
                var response = client.PostAsync($"http://127.0.0.1:{port}{path}", new StringContent(body, Encoding.UTF8, "application/json")).Result;
                var text = response.Content.ReadAsStringAsync().Result;
                // The response body is the assertion message, so a failed request shows what the
                // bridge answered.
                Assert.True(response.IsSuccessStatusCode, text);
                return JObject.Parse(text);
            }
        }

        private HttpStatusCode Post(string path, string body)
        {
            using (var client = new HttpClient())
                return client.PostAsync($"http://127.0.0.1:{port}{path}", new StringContent(body, Encoding.UTF8, "application/json")).Result.StatusCode;
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port. The listener is stopped at once
            // so that the returned number can be bound by someone else.
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [DllImport("libc")]
        private static extern int posix_openpt(int flags);

        [DllImport("libc")]
        private static extern int grantpt(int fd);

        [DllImport("libc")]
        private static extern int unlockpt(int fd);

        [DllImport("libc")]
        private static extern IntPtr ptsname(int fd);

        [DllImport("libc")]
        private static extern int close(int fd);

        [DllImport("libc")]
        private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
    }
}
