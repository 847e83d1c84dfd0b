using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using AgFingerprint;
using DPUruNet;
using Xunit;

namespace AgFingerprint.Tests
{
    public class FingerprintRegistrationTests
    {
        private static CaptureResult Finger(byte shade, Constants.CaptureQuality quality = Constants.CaptureQuality.DP_QUALITY_GOOD)
        {
            const int width = 32, height = 40;
            var image = new byte[width * height];
            for (int i = 0; i < image.Length; i++)
            {
                image[i] = (byte)((i * 7 + shade) % 256);
            }
            return new CaptureResult(new Fid(new[] { new Fid.Fiv(image, width, height) }), quality);
        }

        [Fact]
        public void Four_good_captures_are_enrolled_and_uploaded_to_the_server()
        {
            var enrollment = new FingerprintEnrollment();
            for (int i = 0; i < FingerprintEnrollment.MIN_REQUIRED_CAPTURES; i++)
            {
                Assert.False(enrollment.IsCompleted);
                Assert.True(enrollment.TryToAddCapture(Finger(10), out var error), error);
            }
            Assert.True(enrollment.IsCompleted);
            var enrolled = enrollment.Create();

            // The enrolled finger matches a later capture of the same finger.
            var later = FeatureExtraction.CreateFmdFromFid(Finger(10).Data, Constants.Formats.Fmd.DP_VERIFICATION).Data;
            Assert.True(Comparison.Compare(new Fmd(enrolled, 1, "1.0.0"), 0, later, 0).Score < 21474);

            var port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/register/fingerprint/");
            listener.Start();
            var received = Task.Run(() =>
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var answer = Encoding.UTF8.GetBytes("registered");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return (context.Request.HttpMethod, body);
            });

            var connection = WebHelper.GetConnectionParams(Convert.ToBase64String(Encoding.UTF8.GetBytes($"127.0.0.1:{port}:reg-42")));
            connection.FingerPrint = Convert.ToBase64String(enrolled);
            var result = WebHelper.Upload(connection);

            Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("registered", result);
            Assert.Equal("POST", received.Result.HttpMethod);
            // The names the server's FingerprintHttpHandler reads.
            Assert.Contains("\"Guid\":\"reg-42\"", received.Result.body);
            Assert.Contains("\"Data\":\"" + Convert.ToBase64String(enrolled).Replace("+", "\\u002B") + "\"", received.Result.body);
        }

        [Fact]
        public void A_capture_of_poor_quality_is_refused_and_not_counted()
        {
            var enrollment = new FingerprintEnrollment();

            Assert.False(enrollment.TryToAddCapture(Finger(10, Constants.CaptureQuality.DP_QUALITY_FAKE_FINGER), out var error));
            Assert.Equal("La huella no tiene la calidad deseada.", error);
            Assert.Equal(0, enrollment.Size);
            Assert.Throws<InvalidOperationException>(() => enrollment.Create());
        }

        [Fact]
        public void The_registration_link_gives_the_server_and_a_secure_link_without_port_uses_443()
        {
            var plain = WebHelper.GetConnectionParams(Convert.ToBase64String(Encoding.UTF8.GetBytes("pos.local:8984:abc")));
            var secure = WebHelper.GetConnectionParams(Convert.ToBase64String(Encoding.UTF8.GetBytes("pos.local::abc:1")));

            Assert.Equal(("pos.local", 8984, "abc", false), (plain.Hostname, plain.Port, plain.RegistrationId, plain.IsSSL));
            Assert.Equal((443, true), (secure.Port, secure.IsSSL));
        }

        private static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
