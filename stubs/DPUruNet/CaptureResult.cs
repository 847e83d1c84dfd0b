// Stands in for DPUruNet.CaptureResult of the fingerprint reader SDK: what the reader hands over
// for one finger put on it.

namespace DPUruNet
{
    public class CaptureResult
    {
        public CaptureResult(Fid data, Constants.CaptureQuality quality)
        {
            Data = data;
            Quality = quality;
            ResultCode = data == null ? Constants.ResultCode.DP_FAILURE : Constants.ResultCode.DP_SUCCESS;
        }

        public Fid Data { get; }

        public Constants.CaptureQuality Quality { get; }

        public Constants.ResultCode ResultCode { get; }
    }
}
