// Stands in for DPUruNet.Reader of the fingerprint reader SDK (a device). A stand-in reader holds
// the captures it was given, as if those fingers were put on it one after another: once opened and
// capturing, it hands each one to On_Captured on its own thread, in order, and then waits with no
// finger on it until the capture is cancelled.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DPUruNet
{
    public class Reader : IDisposable
    {
        public delegate void CaptureCallback(CaptureResult result);

        private readonly Queue<CaptureResult> fingers;
        private readonly object sync = new object();
        private bool open;
        private bool capturing;
        private Thread captureThread;

        public Reader(IEnumerable<CaptureResult> captures, params int[] resolutions)
        {
            fingers = new Queue<CaptureResult>(captures);
            Capabilities = new ReaderCapabilities(resolutions.Length == 0 ? new[] { 500 } : resolutions);
        }

        public event CaptureCallback On_Captured;

        public ReaderCapabilities Capabilities { get; }

        public Constants.ResultCode Open(Constants.CapturePriority priority)
        {
            lock (sync)
            {
                if (open)
                {
                    return Constants.ResultCode.DP_DEVICE_BUSY;
                }
                open = true;
                return Constants.ResultCode.DP_SUCCESS;
            }
        }

        public Constants.ResultCode CaptureAsync(Constants.Formats.Fid format, Constants.CaptureProcessing processing, int resolution)
        {
            lock (sync)
            {
                if (!open)
                {
                    return Constants.ResultCode.DP_DEVICE_FAILURE;
                }
                if (capturing)
                {
                    return Constants.ResultCode.DP_DEVICE_BUSY;
                }
                if (!Capabilities.Resolutions.Contains(resolution))
                {
                    return Constants.ResultCode.DP_INVALID_PARAMETER;
                }
                capturing = true;
                captureThread = new Thread(DeliverFingers) { IsBackground = true, Name = "fingerprint-reader" };
                captureThread.Start();
                return Constants.ResultCode.DP_SUCCESS;
            }
        }

        /// <summary>
        /// Stops handing over fingers; one being handed over when this is called still arrives.
        /// </summary>
        public Constants.ResultCode CancelCapture()
        {
            lock (sync)
            {
                capturing = false;
                captureThread = null;
                Monitor.PulseAll(sync);
            }
            return Constants.ResultCode.DP_SUCCESS;
        }

        public void Dispose()
        {
            CancelCapture();
            lock (sync)
            {
                open = false;
            }
        }

        private void DeliverFingers()
        {
            while (true)
            {
                CaptureResult finger;
                lock (sync)
                {
                    if (!capturing || captureThread != Thread.CurrentThread)
                    {
                        return;
                    }
                    if (fingers.Count == 0)
                    {
                        // No finger on the reader: wait for the capture to be cancelled.
                        Monitor.Wait(sync);
                        continue;
                    }
                    finger = fingers.Dequeue();
                }
                On_Captured?.Invoke(finger);
            }
        }

        public class ReaderCapabilities
        {
            public ReaderCapabilities(int[] resolutions)
            {
                Resolutions = resolutions;
            }

            public int[] Resolutions { get; }
        }
    }
}
