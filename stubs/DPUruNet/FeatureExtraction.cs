// Stands in for DPUruNet.FeatureExtraction of the fingerprint reader SDK. The features of a
// fingerprint here are its first view shrunk to a 16x16 grid of mean grey levels.

using System;

namespace DPUruNet
{
    public static class FeatureExtraction
    {
        internal const int GRID = 16;

        public static DataResult<Fmd> CreateFmdFromFid(Fid fid, Constants.Formats.Fmd format)
        {
            if (fid == null || fid.Views.Count == 0)
            {
                return new DataResult<Fmd>(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            }

            var view = fid.Views[0];
            if (view.Width <= 0 || view.Height <= 0 || view.RawImage == null || view.RawImage.Length < view.Width * view.Height)
            {
                return new DataResult<Fmd>(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            }

            var sums = new long[GRID * GRID];
            var counts = new int[GRID * GRID];
            for (int y = 0; y < view.Height; y++)
            {
                for (int x = 0; x < view.Width; x++)
                {
                    int cell = (y * GRID / view.Height) * GRID + (x * GRID / view.Width);
                    sums[cell] += view.RawImage[y * view.Width + x];
                    counts[cell]++;
                }
            }

            // The real SDK extracts minutiae into a template of the requested format; here the
            // bytes are grid grey means, the same whatever format is asked for.
            var features = new byte[GRID * GRID];
            for (int i = 0; i < features.Length; i++)
            {
                features[i] = counts[i] == 0 ? (byte)255 : (byte)(sums[i] / counts[i]);
            }

            return new DataResult<Fmd>(Constants.ResultCode.DP_SUCCESS, new Fmd(features, (int)format, "1.0.0"));
        }
    }
}
