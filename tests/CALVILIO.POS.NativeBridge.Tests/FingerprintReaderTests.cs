/*
 * Runs FingerprintReader against a scripted reader device registered in ReaderCollection. Images
 * are built from a seed, so the same seed always gives the same image and the same template.
 * ReadOnce attaches a device that returns one captured image and starts the reader with the
 * enrolled users. It then polls the status until a user is identified, a failure is reported, or
 * 10 seconds pass. It always stops the reader and detaches the device, so the next test starts
 * with no reader plugged in.
 */
using System;
using System.Diagnostics;
using System.Threading;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Fingerprint.UareU;
using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;
using DPUruNet;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class FingerprintReaderTests
    {
        private static Fid Image(int seed)
        {
            const int width = 40, height = 48;
            var raw = new byte[width * height];
            for (int i = 0; i < raw.Length; i++)
            {
                // Pixel values run from 0 to 250, so they always fit in a byte. For seed 3, pixel
                // 0 is 39 and pixel 1 is 42.
                raw[i] = (byte)((i * seed + seed * 13) % 251);
            }
            return new Fid(new[] { new Fid.Fiv(raw, width, height) });
        }

        private static string Enrolled(int seed)
        {
            var fmd = FeatureExtraction.CreateFmdFromFid(Image(seed), Constants.Formats.Fmd.DP_PRE_REGISTRATION).Data;
            // The same pre-registration template is given four times to make one registration
            // template, which is stored as Base64 like a user's saved fingerprint.
            return Convert.ToBase64String(Enrollment.CreateEnrollmentFmd(Constants.Formats.Fmd.DP_REGISTRATION, new[] { fmd, fmd, fmd, fmd }).Data.Bytes);
        }

        private static ReaderStatus ReadOnce(FingerprintReader reader, UserFingerprintDTO[] users, int fingerSeed)
        {
            // The device returns this single image with good quality, made from fingerSeed.
            var device = new Reader(new[] { new CaptureResult(Image(fingerSeed), Constants.CaptureQuality.DP_QUALITY_GOOD) });
            ReaderCollection.Attach(device);
            try
            {
                reader.Start(users);
                Assert.True(reader.IsStarted);
                var watch = Stopwatch.StartNew();
                ReaderStatus status;
                // Each status read also clears it, so the loop keeps only the latest read. A 20 ms
                // pause comes between reads.
                do
                {
                    Thread.Sleep(20);
                    status = reader.GetStatusAndClear();
                }
                while (status.VerifiedUserId == null && string.IsNullOrEmpty(status.Failure) && watch.Elapsed < TimeSpan.FromSeconds(10));
                return status;
            }
            finally
            {
                // Stopping before detaching means the reader never runs against a device that has
                // been removed.
                reader.Stop();
                ReaderCollection.Detach(device);
            }
        }

        [Fact]
        public void A_finger_put_on_the_reader_identifies_the_one_user_it_was_enrolled_for()
        {
            var users = new[]
            {
                new UserFingerprintDTO { UserId = 7, UserName = "ana", Fingerprints = new[] { Enrolled(3) } },
                new UserFingerprintDTO { UserId = 9, UserName = "luis", Fingerprints = new[] { Enrolled(5) } },
            };

            var status = ReadOnce(new FingerprintReader(), users, 3);

            Assert.Equal(7, status.VerifiedUserId);
            // On success the failure text is empty, not null.
            Assert.Equal("", status.Failure);
        }

        [Fact]
        public void A_finger_enrolled_for_two_users_identifies_neither()
        {
            var users = new[]
            {
                new UserFingerprintDTO { UserId = 7, UserName = "ana", Fingerprints = new[] { Enrolled(3) } },
                new UserFingerprintDTO { UserId = 9, UserName = "luis", Fingerprints = new[] { Enrolled(3) } },
            };

            var status = ReadOnce(new FingerprintReader(), users, 3);

            Assert.Null(status.VerifiedUserId);
            // When the finger matches templates of more than one user, nobody is identified and
            // the failure names every match.
            Assert.Contains("ana, luis", status.Failure);
        }

        [Fact]
        public void Without_a_reader_plugged_in_the_reader_does_not_start_and_says_why()
        {
            var reader = new FingerprintReader();

            // No device is attached, so Start returns without starting, and the status holds a
            // failure message.
            reader.Start(new UserFingerprintDTO[0]);

            Assert.False(reader.IsStarted);
            Assert.False(string.IsNullOrEmpty(reader.GetStatusAndClear().Failure));
        }
    }
}
