using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// DTO que agrupa el sampling rate de les mesures i traces de Telemetria
    /// </summary>
    public class TelemetrySamplingRateDTO
    {
        /// <summary>
        /// Key starts empty and the rate starts at 0.0.
        /// </summary>
        public TelemetrySamplingRateDTO()
        {
            this.Key = String.Empty;
            this.Value = 0.0;
        }


        /// <summary>
        /// Key de la mesura
        /// </summary>
        public string Key
        {
            get;
            set;
        }

        /// <summary>
        /// Sampling rate de la mesura
        /// </summary>
        public double Value
        {
            get;
            set;
        }
    }
}
