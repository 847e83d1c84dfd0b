/*
 * A bus response marked with TypeScriptMessage that carries a telemetry connection string, a list
 * of default key/value properties and per-key sampling rates.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.TicketBAI.DTOs;

namespace CALVILIO.POS.Bus.Common.Messages
{
    [TypeScriptMessage]
    public class GetTelemetrySettingsResponse: AbstractMessage
    {
        public GetTelemetrySettingsResponse()
        {
            // All three start empty, as an empty string and two zero-length arrays, so readers of
            // a response that was never filled get no nulls.
            this.ConnectionString = String.Empty;
            this.Settings = new TelemetrySamplingRateDTO[0];
            this.DefaultProperties = new TelemetryDefaultPropertyDTO[0];
        }


        public string ConnectionString {
            get;
            set;
        }
        public TelemetryDefaultPropertyDTO[] DefaultProperties {
            get;
            set;
        }
        
        public TelemetrySamplingRateDTO[] Settings {
            get;
            set;
        }

    }
}
