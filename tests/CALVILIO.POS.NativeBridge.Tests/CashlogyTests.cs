/*
 * Runs CashlogyOrCashprotect against a fake connector: a TcpListener on a loopback port served by
 * a background task. The task answers each command in turn with a fixed reply. The settings point
 * the connector program at /bin/true with no start wait, so the machine connects straight to the
 * listener. The test checks that an error reply to a collect turns into a CashControlException
 * whose code comes from the reply. It also checks that the result callback is never called.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.Cashlogy;
using CALVILIO.Windows.Forms;
using log4net;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class CashlogyTests
    {
        [Fact]
        public void A_machine_error_with_no_amounts_fails_the_collect_with_the_machine_error()
        {
            // Port 0 gives a free port, and the listener is started before the settings are read
            // so that the machine finds it listening.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The connector answers the init command, then the collect with a busy error.
            var connector = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // One read per command is followed by one reply. The first reply answers the
                    // init command sent by Connect, and the second answers the collect with an
                    // error that carries the code BUSY.
                    foreach (var answer in new[] { "#0#", "#ER:BUSY#" })
                    {
                        stream.Read(new byte[256], 0, 256);
                        var bytes = Encoding.ASCII.GetBytes(answer);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    // One more read before closing keeps the connection open for whatever the
                    // machine sends after the error.
                    stream.Read(new byte[256], 0, 256);
                }
            });
            var settings = new CashControlSettingsStore(new SystemEnvironment());
            // /bin/true exits at once, and the start wait of 0 means no pause before connecting to
            // the fake connector.
            settings.Initialize(
                "<settings><cash-control>" +
                "<add name=\"type\" value=\"cashlogy\" />" +
                "<add name=\"cashlogy.connector-file-path\" value=\"/bin/true\" />" +
                "<add name=\"cashlogy.connector-start-wait-time\" value=\"0\" />" +
                "<add name=\"cashlogy.ip\" value=\"127.0.0.1\" />" +
                "<add name=\"cashlogy.port\" value=\"" + ((IPEndPoint)listener.LocalEndpoint).Port + "\" />" +
                "<add name=\"cashlogy.init-command\" value=\"#I#\" />" +
                "<add name=\"cashlogy.collect-command\" value=\"#C#0#1#0#{0:F0}#0#0#0#0#0#0#\" />" +
                "</cash-control></settings>");
            var machine = new CashlogyOrCashprotect(new ShownMessages(), LogManager.GetLogger(typeof(CashlogyTests)), settings,
                new ProcessManager(), new CashControlActionRegistry());
            machine.Connect();
            var collected = false;

            var error = Assert.Throws<CashControlException>(() => machine.Collect(12.50m, result => collected = true));

            Assert.Equal("BUSY", error.ErrorCode);
            // The collect failed, so its callback must never have run.
            Assert.False(collected);
            listener.Stop();
        }

        /// <summary>
        /// Answers every prompt with OK or Yes, so no dialog waits for a user during the test.
        /// </summary>
        private class ShownMessages : IMessageBoxProvider
        {
            public DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
            public DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon) => DialogResult.Yes;
            public DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
            public DialogResult Show(string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
            public DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon) => DialogResult.Yes;
            public DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
        }
    }
}
