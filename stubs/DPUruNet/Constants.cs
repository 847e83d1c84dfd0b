// Stands in for DPUruNet.Constants of the fingerprint reader SDK (a device driver library that no
// package registry serves): only the codes that the fingerprint library and program use.

namespace DPUruNet
{
    public static class Constants
    {
        public enum ResultCode
        {
            DP_SUCCESS,
            DP_DEVICE_BUSY,
            DP_DEVICE_FAILURE,
            DP_INVALID_PARAMETER,
            DP_FAILURE
        }

        public enum CapturePriority
        {
            DP_PRIORITY_COOPERATIVE,
            DP_PRIORITY_EXCLUSIVE
        }

        public enum CaptureProcessing
        {
            DP_IMG_PROC_DEFAULT
        }

        public enum CaptureQuality
        {
            DP_QUALITY_GOOD,
            DP_QUALITY_NO_FINGER,
            DP_QUALITY_FAKE_FINGER
        }

        public static class Formats
        {
            public enum Fid
            {
                ANSI
            }

            public enum Fmd
            {
                DP_PRE_REGISTRATION,
                DP_REGISTRATION,
                DP_VERIFICATION
            }
        }
    }
}
