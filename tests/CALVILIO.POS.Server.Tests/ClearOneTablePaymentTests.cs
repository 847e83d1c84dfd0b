using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CALVILIO.POS.Infrastructure.CardProcessor.ClearOne;
using CALVILIO.POS.Server.Extensions;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The frames that a ClearOne card terminal sends for a payment at the table, as the server reads
    /// them from its connection.
    /// </summary>
    public class ClearOneTablePaymentTests
    {
        [Fact]
        public void A_frame_followed_by_another_byte_is_read_up_to_its_etx()
        {
            Connected(new byte[] { 0x02, (byte)'1', (byte)';', (byte)'7', 0x03, 0x04 }, false, stream =>
                Assert.Equal(new[] { "1", "7" }, FrameParser.Parse(stream.ReadClearOneResponse())));
        }

        [Fact]
        public void A_terminal_that_hangs_up_before_the_etx_ends_the_read()
        {
            Connected(new byte[] { 0x02, (byte)'1' }, true, stream =>
            {
                var read = Task.Run(() => stream.ReadClearOneResponse());
                Assert.True(Task.WaitAny(new Task[] { read }, TimeSpan.FromSeconds(10)) == 0, "The read did not end");
                Assert.IsType<IOException>(read.Exception.InnerException);
            });
        }

        /// <summary>The server's end of a connection on which the terminal has sent <paramref name="sent"/>, and hung up when <paramref name="hangUp"/>.</summary>
        private static void Connected(byte[] sent, bool hangUp, Action<NetworkStream> server)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var terminal = new TcpClient())
                {
                    terminal.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                    using (var accepted = listener.AcceptTcpClient())
                    using (var stream = accepted.GetStream())
                    {
                        terminal.GetStream().Write(sent, 0, sent.Length);
                        if (hangUp) terminal.Close();
                        server(stream);
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
