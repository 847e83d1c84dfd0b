// Stands in for DPUruNet.Enrollment of the fingerprint reader SDK: the registered features of a
// finger are the mean of the features of its pre-registration captures.

using System.Collections.Generic;
using System.Linq;

namespace DPUruNet
{
    public static class Enrollment
    {
        public static DataResult<Fmd> CreateEnrollmentFmd(Constants.Formats.Fmd format, IEnumerable<Fmd> preRegistrationFmds)
        {
            var fmds = preRegistrationFmds?.ToList() ?? new List<Fmd>();
            if (fmds.Count == 0 || fmds.Any(x => x?.Bytes == null || x.Bytes.Length != fmds[0].Bytes.Length))
            {
                return new DataResult<Fmd>(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            }

            var features = new byte[fmds[0].Bytes.Length];
            for (int i = 0; i < features.Length; i++)
            {
                features[i] = (byte)fmds.Average(x => x.Bytes[i]);
            }

            return new DataResult<Fmd>(Constants.ResultCode.DP_SUCCESS, new Fmd(features, (int)format, "1.0.0"));
        }
    }
}
