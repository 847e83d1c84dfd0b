// Stands in for DPUruNet.Comparison of the fingerprint reader SDK. The score is a dissimilarity:
// 0 for identical features, int.MaxValue for features that have nothing in common (or that cannot
// be compared), in proportion to the mean difference of their grey levels.

using System;

namespace DPUruNet
{
    public static class Comparison
    {
        public static CompareResult Compare(Fmd fmd1, int viewIndex1, Fmd fmd2, int viewIndex2)
        {
            if (fmd1?.Bytes == null || fmd2?.Bytes == null || fmd1.Bytes.Length == 0 || fmd1.Bytes.Length != fmd2.Bytes.Length)
            {
                return new CompareResult(Constants.ResultCode.DP_INVALID_PARAMETER, int.MaxValue);
            }

            long difference = 0;
            for (int i = 0; i < fmd1.Bytes.Length; i++)
            {
                difference += Math.Abs(fmd1.Bytes[i] - fmd2.Bytes[i]);
            }

            var score = (int)(int.MaxValue * (difference / (255.0 * fmd1.Bytes.Length)));
            return new CompareResult(Constants.ResultCode.DP_SUCCESS, score);
        }
    }

    public class CompareResult
    {
        public CompareResult(Constants.ResultCode resultCode, int score)
        {
            ResultCode = resultCode;
            Score = score;
        }

        public Constants.ResultCode ResultCode { get; }

        public int Score { get; }
    }
}
