using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// DTO que agrupa les propietats per defecte de les mesures i traces de Telemetria
    /// </summary>
    public class TelemetryDefaultPropertyDTO
    {
        /// <summary>
        /// Key and Value both start empty, never null.
        /// </summary>
        public TelemetryDefaultPropertyDTO()
        {
            this.Key = String.Empty;
            this.Value = String.Empty;
        }


        /// <summary>
        /// Valor de la propietat
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Key de la propietat
        /// </summary>
        public string Key
        {
            get;
            set;
        }
    }
}
